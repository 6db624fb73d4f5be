/*
 * Fills the document-properties dialog's pickers and user fields from database queries and the
 * common user search. ShowRevSeries works out a revision series id from the chosen order, the
 * genealogy level, the configured default or the input rows, then binds that series' revisions to
 * cboRevisionSeriesMap. ShowRevSeriesforUpdation starts from the revision already stored on the
 * input rows and also binds the user revision list in cboUserRevNo, while ShowLCSRevSeries binds
 * cboUserRevNo from the series id held in lblReVid.Tag. All three share the cached
 * oDsRevisionSeriesMapping, which is fetched through cDocument.GetDocumentRevisionSeries only
 * while it is empty, and they read oDsInput. ShowSheetSize loads cboSS, ShowUserList copies one
 * searched user into one of five text boxes, and each method logs and shows errors instead of
 * throwing them.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Nucleus_GateWay;
using Search;
using Shared;
using static Shared.NucleusEnumerators;
using static Shared.NucleusEnumerators.Document;
using static WBizLogics.CEnum;
using WMsg;

#endregion

namespace Document
{
    public partial class frmDocProperties : Form
    {
        #region variables

        /// <summary>
        /// Shared tools object; it is passed by ref into CommomSearch and cDocument and supplies
        /// GetData, ErrorLog and ApplicationName for every method here.
        /// </summary>
        private Tools oTools;
        /// <summary>
        /// Input rows for the document or documents being edited; the revision methods read REV_ID,
        /// REV_NO, REV_NO_VALUE and LCS_REV_ID from row 0 and use Select on the same table to check
        /// whether every row carries the same value.
        /// </summary>
        private DataSet oDsInput;
        /// <summary>
        /// Backing field for the ECallFrom property.
        /// </summary>
        private MultipleDocumentAccessMode eCallFrom;

        #endregion

        #region controls

        private GroupBox guLcsDetails;
        /// <summary>
        /// User revision picker; ShowLCSRevSeries and ShowRevSeriesforUpdation bind it to rows of
        /// the revision series mapping, showing EXTERNAL_REV_NO and keeping INTERNAL_REV_NO as the
        /// value.
        /// </summary>
        private ComboBox cboUserRevNo;
        /// <summary>
        /// Despite being a TextBox, its Tag acts as a gate: ShowLCSRevSeries does nothing while the
        /// Tag is null or empty.
        /// </summary>
        private TextBox lblLCSStatus;
        private Label lblUserRev;
        private Button btnLcsDetails;
        private Label lbllifestatus;
        private Button btnOKClose;
        private Button btnExit;
        private GroupBox guDocProperties;
        private TextBox txtSheetNo1;
        private TextBox txtVendorDocNo;
        private TextBox txtDocNo;
        private TextBox txtClientDocNo;
        private ComboBox cboSS;
        /// <summary>
        /// Order field; the Text decides whether ShowRevSeries takes the order path, and the Tag
        /// must hold the numeric ORDER_ID used in the ORDER_MASTER query.
        /// </summary>
        private TextBox txtOrder;
        private NumericUpDown nudNoSheets;
        /// <summary>
        /// System revision picker filled by ShowRevSeries and ShowRevSeriesforUpdation.
        /// </summary>
        private ComboBox cboRevisionSeriesMap;
        private TextBox txtDocDesc;
        private Label lblVenderDocNo;
        private Label lblRevNo;
        private Label lblSheetSize;
        private Label lblSheetNo;
        private NumericUpDown txtSheetNo2;
        private Label lblNumberOfSheets;
        private Label lblDocNo;
        private Label lblDocDesc;
        private Label lblproject;
        private Label lblClientDocNo;
        private Button btnDelProj;
        private Button btnPickOrder;
        private Panel pnlCorr;
        private TextBox txtAddasreply;
        private Button btnAddAsreplyclear;
        private Button btnAddasreply;
        private Label lblCorresrefno;
        /// <summary>
        /// Like the other user fields filled by ShowUserList, the Tag holds the LOGIN_NAME and the
        /// Text holds the USER_NAME.
        /// </summary>
        private TextBox txtRepExpectedfrom;
        private DateTimePicker dtpActReReceDate;
        private Button btnRepExpectFrClear;
        private Button btnReplayClear;
        private DateTimePicker dtpReceiptDate;
        private Label lblreceiptDt;
        private Label lblLetterDt;
        private DateTimePicker dtpLetterDate;
        private Button btnReplExpeFrom;
        private Label lblReExpFrom;
        private Button btnrepliedBy;
        private TextBox txtrepliedby;
        private Label lblrepliedby;
        private Label lblCorrType;
        private CheckBox chkReplyReq;
        private Label lblExpectedReply;
        private DateTimePicker dtpRcvBackDate;
        private RadioButton rbtOutgoing;
        private RadioButton rbtIncoming;
        private CheckBox checkBox1;
        private Label lblAreplayDate;
        /// <summary>
        /// Its Tag holds the revision series id that ShowLCSRevSeries looks up; an empty Tag or -1
        /// stops that method.
        /// </summary>
        private Label lblReVid;
        private Label lblProrevid;
        private Button btnLcsClear;
        private Label lblFileName;
        private TextBox txtFileName;
        private Panel plinCorrespondence;
        private Button btnInToBeRepliedByClear;
        private DateTimePicker dtpInReceiptDate;
        private Label lblInreceiptDate;
        private Label lblInletterDate;
        private DateTimePicker dtpInletterDate;
        private Button btnInToBeRepliedBy;
        private TextBox txtInTobeRepliedBy;
        private Label lbltobeRepliedBy;
        private CheckBox chkInReplyreq;
        private Label lblInExReDate;
        private DateTimePicker dtpInExReplyDate;
        private CheckBox checkBox3;
        private GroupBox gcIncomming;
        private Label label1;
        private Label label2;
        private GroupBox gcOutgoing;
        private Panel pnlOutCorrespondence;
        private Label label3;
        private Label label8;
        private TextBox txtOutRExFrom;
        private Button btnOutReplyExfrClear;
        private Button btnOutReReceivedByClear;
        private DateTimePicker dtpOutissueDate;
        private Label lblOutissueDate;
        private Label lblOutLetDate;
        private DateTimePicker dtpOutlettDate;
        private Button btnOutReplyExfrom;
        private Label lblReExfrom;
        private Button btnOutReReceivedBy;
        private TextBox txtOutRetoReceivedBy;
        private Label lblOutReTobeReBy;
        private CheckBox chkOutReplyreq;
        private Label lblOutReBaDate;
        private DateTimePicker dtpOutReceBackDate;
        private CheckBox checkBox5;
        private TextBox txtExtAgncyTrnsmNum;
        private DateTimePicker dtpExternalAgncyRecptDate;
        private Label label5;
        private Label label4;
        private ComboBox cboInReplyreq;
        private Label lblReplyReq;
        private Label label6;
        private ComboBox cboOutRepReq;
        private Label lblEndOfLife;
        private DateTimePicker dtpEndOfLife;
        private TextBox txtSheetNo;
        private LinkLabel lnkNumberingOptions;
        private Label lblWorkflow;
        private Label lblGenealogy;
        private Button btnWorkflowClear;
        private Button btnGenealogyClear;
        private TextBox txtWorkflow;
        private TextBox txtGenealogy;
        private Button btnWorkflowBrowse;
        private Button btnGenealogyBrowse;
        private LinkLabel lnkApprovalStatusDetails;
        private LinkLabel lnkAdvancedDetails;
        private TextBox txtOriginName;
        private Label lblOriginName;
        private TextBox txtOriginType;
        private Label lblOriginType;
        private Button btnSelectOriginName;
        private Button btnClearOriginName;
        private GroupBox gcCorrespondenceDetails;
        private Label lblAreaDesc;
        private TextBox txtAreaDesc;
        private TextBox txtAreaCode;
        private Label lblAreaCode;
        private Button btnAreaClear;
        private Button btnAreaSearch;
        private TextBox txtSystemCode;
        private Label lblSystemCode;
        private Label lblSystemDesc;
        private Button btnSystemClear;
        private Button btnSystemSearch;
        private TextBox txtSystemDesc;
        private SplitContainer splitContainer1;
        private Panel panel3;
        private Panel panel5;
        private Panel panel8;
        private Panel panel7;
        private Panel panel4;
        private GroupBox groupBox1;
        private Panel panel1;
        private ComboBox cmbOriginType;

        #endregion

        #region user declared variables

        /// <summary>
        /// Wraps iCorrespondence.
        /// </summary>
        public int iCallFormCorrespondence
        {
            get { return iCorrespondence; }
            set { iCorrespondence = value; }
        }

        /// <summary>
        /// Exposes the oDsUpdateFlagTemp DataSet, not a separate map field set.
        /// </summary>
        public DataSet MapFields
        {
            get { return oDsUpdateFlagTemp; }
            set { oDsUpdateFlagTemp = value; }
        }

        public DataSet UpdateFlag
        {
            get { return oDsUpdateFlag; }
            set { oDsUpdateFlag = value; }
        }

        public DataSet RevMapping
        {
            get { return oDsRevMapping; }
            set { oDsRevMapping = value; }
        }

        /// <summary>
        /// Wraps the iUpdateCustomMode field.
        /// </summary>
        public int Viewtype
        {
            get { return iUpdateCustomMode; }
            set { iUpdateCustomMode = value; }
        }

        /// <summary>
        /// Gets or sets eCallFrom.
        /// </summary>
        public MultipleDocumentAccessMode ECallFrom
        {
            get { return eCallFrom; }
            set { eCallFrom = value; }
        }

        /// <summary>
        /// Genealogy key used by ShowRevSeries as GENO_KEY when no order is chosen; leaving it at
        /// -1 there makes ShowRevSeries return with cboRevisionSeriesMap unbound.
        /// </summary>
        public int iSelectGenealogy
        {
            get { return iSameGenoId; }
            set { iSameGenoId = value; }
        }

        public int iProjectRelated
        {
            get { return iProjRelated; }
            set { iProjRelated = value; }
        }

        /// <summary>
        /// Wraps iProRev_id, which ShowRevSeries overwrites from the order's DOC_REV_SERIES_ID; a
        /// positive value replaces the series used in ShowRevSeries (only when an order is set) and
        /// in ShowRevSeriesforUpdation.
        /// </summary>
        public int iProjectReleatRev
        {
            get { return iProRev_id; }
            set { iProRev_id = value; }
        }

        /// <summary>
        /// Wraps bVendorOriginUser.
        /// </summary>
        public bool VendorOriginUser
        {
            get { return bVendorOriginUser; }
            set { bVendorOriginUser = value; }
        }
        #endregion
        #region Search UserID
        /// <summary>
        /// This function retrives the search user from the common search,
        /// and fills the field selected by the CalledFrom value which represents the calling place 
        /// </summary>
        private void ShowUserList(int CalledFrom)
        {
            int iRetValue = -1; //int variable to catch the return value
            string sErrorMsg = string.Empty;            //string variable to retrive error message
            DataSet oDsTemp = new DataSet();                    //DataSet variable to retrive the user ID

            try
            {
                // The search object shares this form's oTools instance by reference.
                CommomSearch osearch = new CommomSearch(ref oTools); //common search object is created


                // Get_GroupUsers fills oDsTemp with the picked user; a return value of 1 means
                // success, any other value shows the returned message and changes no field.
                iRetValue = osearch.Get_GroupUsers(ref oDsTemp, ref sErrorMsg);

                if (iRetValue != 1)
                {
                    System.Windows.Forms.MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }

                // A null DataSet, no table or no row means nothing was picked, so every target box
                // keeps its current Tag and Text.
                if (oDsTemp == null)
                {
                    return;
                }

                if (oDsTemp.Tables.Count == 0)
                {
                    return;
                }

                if (oDsTemp.Tables[0].Rows.Count == 0)
                {
                    return;
                }


                // CalledFrom picks the target: 1 txtRepExpectedfrom, 2 txtrepliedby, 3
                // txtInTobeRepliedBy, 4 txtOutRetoReceivedBy, 5 txtOutRExFrom; any other number
                // fills nothing. Only the first returned row is used.
                if (CalledFrom == 1)
                {
                    txtRepExpectedfrom.Tag = oDsTemp.Tables[0].Rows[0]["LOGIN_NAME"].ToString();
                    txtRepExpectedfrom.Text = oDsTemp.Tables[0].Rows[0]["USER_NAME"].ToString();
                }
                else if (CalledFrom == 2)
                {
                    txtrepliedby.Tag = oDsTemp.Tables[0].Rows[0]["LOGIN_NAME"].ToString();
                    txtrepliedby.Text = oDsTemp.Tables[0].Rows[0]["USER_NAME"].ToString();
                }

                else if (CalledFrom == 3)
                {
                    txtInTobeRepliedBy.Tag = oDsTemp.Tables[0].Rows[0]["LOGIN_NAME"].ToString();
                    txtInTobeRepliedBy.Text = oDsTemp.Tables[0].Rows[0]["USER_NAME"].ToString();
                }
                else if (CalledFrom == 4)
                {
                    txtOutRetoReceivedBy.Tag = oDsTemp.Tables[0].Rows[0]["LOGIN_NAME"].ToString();
                    txtOutRetoReceivedBy.Text = oDsTemp.Tables[0].Rows[0]["USER_NAME"].ToString();
                }

                else if (CalledFrom == 5)
                {
                    txtOutRExFrom.Tag = oDsTemp.Tables[0].Rows[0]["LOGIN_NAME"].ToString();
                    txtOutRExFrom.Text = oDsTemp.Tables[0].Rows[0]["USER_NAME"].ToString();
                }
            }
            catch (Exception ex)
            {
                // The message is shown before logging, and a failure inside ErrorLog is swallowed
                // so it cannot raise a second error.
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "ShowUserList", this.Name, "Document"); }
                catch { }

            }
            finally
            {
                oDsTemp = null;
            }
        }
        #endregion
        #region functions
        /// <summary>
        /// Binds cboUserRevNo to the revisions of the series whose id is in lblReVid.Tag, using the
        /// shared mapping cache; nothing is bound when the LCS status Tag or the series Tag is
        /// empty or -1.
        /// </summary>
        private void ShowLCSRevSeries()
        {
            string[] sQuery_store = new string[1];

            string sErrorMsg = string.Empty;                                    //string variable to hold error message in case of an error
            DataRow[] dr_RevMapping = null;                                       //Datarow variable to hold matching row while filtering from a dataset
            int iRevcodeNo = -1;
            List<DocumentRevisionSeriesDetails> oList = null;
            cDocument obj = null;
            try
            {
                // This check runs before the clear below, so an empty LCS status Tag leaves any
                // earlier binding of cboUserRevNo in place.
                if (lblLCSStatus.Tag == null || lblLCSStatus.Tag.ToString() == string.Empty) return;
                // From here on the old binding is dropped first, so every later early return
                // leaves the combo empty rather than showing another series.
                cboUserRevNo.DataSource = null;
                // A null Tag or a non-numeric Tag throws here, and the catch turns that into the
                // M_4319 message.
                if (lblReVid.Tag.ToString() != string.Empty && Convert.ToInt32(lblReVid.Tag) != -1)
                {
                    iRevcodeNo = Convert.ToInt32(lblReVid.Tag);
                }
                else
                {
                    return;
                }

                // The mapping is fetched only while the cache is empty; once loaded, ShowRevSeries
                // and ShowRevSeriesforUpdation reuse it. The call's return code is not relied on,
                // since the row check below decides whether anything is bound.
                if (oDsRevisionSeriesMapping == null || oDsRevisionSeriesMapping.Tables.Count == 0 || oDsRevisionSeriesMapping.Tables[0].Rows.Count == 0)
                {
                    //retriving revision mapping series id
                    string sMsg = string.Empty;
                    oList = new List<DocumentRevisionSeriesDetails>();
                    obj = new cDocument(ref oTools);
                    oDsRevisionSeriesMapping = new DataSet();
                    oList.Add(DocumentRevisionSeriesDetails.enmRevisionSeriesID);
                    if ((ReturnCode_Nucleus)obj.GetDocumentRevisionSeries
                        (oList, ref oDsRevisionSeriesMapping, ref sMsg) == ReturnCode_Nucleus.Success)
                    {

                    }
                }

                // The series is matched by REV_SERIES_ID; every matching row is one revision of
                // that series.
                if (iRevcodeNo != -1)
                {
                    if (oDsRevisionSeriesMapping != null && oDsRevisionSeriesMapping.Tables.Count > 0
                         && oDsRevisionSeriesMapping.Tables[0].Rows.Count > 0)
                    {
                        // revision sequence id in table collection set in sequencial order

                        dr_RevMapping = oDsRevisionSeriesMapping.Tables[0].Select
                             ("REV_SERIES_ID=" + iRevcodeNo);

                        //checking the arrary,if exisit rivision aquired else returns rev_id
                        if (dr_RevMapping.Length != 0)
                        {
                            // Merge copies only the matching rows into a new DataSet, so the combo
                            // lists one series and not the whole cache. Example: series 3 holding
                            // internal 1, 2, 3 with external "A", "B", "C" shows A, B, C with
                            // values 1, 2, 3.
                            DataSet oDsRevTemp = new DataSet();
                            //copying the selected row to temp data set                         
                            oDsRevTemp.Merge(dr_RevMapping);
                            //setting the control datasource

                            cboUserRevNo.DataSource = oDsRevTemp.Tables[0].DefaultView;
                            cboUserRevNo.ValueMember = "INTERNAL_REV_NO";
                            cboUserRevNo.DisplayMember = "EXTERNAL_REV_NO";
                        }
                    }

                }
            }//end try
            catch (Exception ex)
            {
                sErrorMsg = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowRevSeries", this.Name, "Document");
                }
                catch
                {
                }
                MessageBox.Show(MsgManager.GetMessage("M_4319"), oTools.ApplicationName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);// 
            }
            finally
            {
                sQuery_store = null;
                obj = null;
                oList = null;
            }

        }

        /// <summary>
        /// Works out which revision series applies and binds its revisions to cboRevisionSeriesMap,
        /// also setting iRev_id and, on the order path, iProRev_id. The series comes from the
        /// order, else from the genealogy level, the configured default or the shared REV_ID of the
        /// input rows; binding only happens when the input rows share one REV_NO, or none has one.
        /// </summary>
        private void ShowRevSeries()
        {
            // Two slots, because the genealogy path sends the level query and the configuration
            // query together.
            string[] sQuery_store = new string[2];

            int iRetVal = 0;                                                    //Return value of a procedure
            string sErrorMsg = string.Empty;                                    //string variable to hold error message in case of an error
            DataRow[] dr_RevMapping = null;                                       //Datarow variable to hold matching row while filtering from a dataset
            DataSet ods = new DataSet();
            int iRevcodeNo = -1;
            int iOrderId = -2;
            DataSet oDsTemp = new DataSet();
            List<DocumentRevisionSeriesDetails> oList = null;
            cDocument obj = null;
            bool isLcsDocument = false;
            try
            {
                // The previous list is dropped first, so an early return leaves the picker empty.
                cboRevisionSeriesMap.DataSource = null;

                if (txtOrder.Text != string.Empty)
                {

                    // With an order chosen, the order's own revision series is read; txtOrder.Tag
                    // must be numeric or this throws into the catch.
                    sQuery_store[0] = "*,SELECT DOC_REV_SERIES_ID " +
                                      " FROM ORDER_MASTER WHERE ORDER_ID =" + Convert.ToInt32(txtOrder.Tag.ToString());
                    iRetVal = oTools.GetData(oTools.Native, sQuery_store, ref oDsTemp, ref sErrorMsg);

                    // When GetData does not return 1, iProRev_id keeps whatever value it had
                    // before; a missing row or an empty column sets it to -1.
                    if (iRetVal == 1)
                    {
                        if (oDsTemp != null)
                        {
                            if (oDsTemp.Tables.Count > 0)
                            {
                                if (oDsTemp.Tables[0].Rows.Count > 0)
                                {
                                    if (oDsTemp.Tables[0].Rows[0]["DOC_REV_SERIES_ID"].ToString() != string.Empty)
                                    {
                                        iProRev_id = Convert.ToInt32(oDsTemp.Tables[0].Rows[0]["DOC_REV_SERIES_ID"].ToString());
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

                    // A positive order series becomes the series and marks the document as LCS; a
                    // value of 0 is used as the series too but leaves the flag false.
                    if (iProRev_id != -1)
                    {
                        iRevcodeNo = iProRev_id;
                        if (iProRev_id > 0) isLcsDocument = true;

                    }


                    // The order id is taken from the Tag again here when iProjectID is not -1.
                    if (iProjectID != -1)
                    {
                        iOrderId = Convert.ToInt32(txtOrder.Tag.ToString());
                    }

                }
                else
                {
                    // Without an order, a genealogy key is required; with iSameGenoId at -1 the
                    // method returns with the picker cleared.
                    if (iSameGenoId != -1)
                    {
                        // The first table gives the series set on the genealogy level, the second
                        // the default from CONFIG_DOC, where isnull turns a missing value into 0.
                        sQuery_store[0] = "*,SELECT REVISION_SERIES_ID" +
                        " FROM DP_LEVEL_DOC WHERE GENO_KEY=" + iSameGenoId.ToString();
                        sQuery_store[1] = "*,SELECT isnull(REV_SERIES_ID,0)  AS REVISION_SERIES_ID FROM CONFIG_DOC";
                        iRetVal = oTools.GetData(oTools.Native, sQuery_store, ref ods, ref sErrorMsg);
                        // This accepts any return value other than -1 before reading the first
                        // table.
                        if (iRetVal != -1)
                        {
                            if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                            {
                                // TryParse writes 0 when the column is empty or not numeric, which
                                // sends the flow to the next fallback below.
                                int.TryParse(ods.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString(), out iRevcodeNo);
                            }
                        }
                        // The level gave no series (0 or less), so the configured default from the
                        // second table is tried.
                        if (iRevcodeNo <= 0)
                        {
                            if (ods != null && ods.Tables.Count > 1 && ods.Tables[1].Rows.Count > 0)
                                int.TryParse(ods.Tables[1].Rows[0]["REVISION_SERIES_ID"].ToString(), out iRevcodeNo);
                        }
                        // Neither source gave a series: the document is treated as LCS and the
                        // input rows' REV_ID is used only when all rows agree. Example: REV_IDs 4
                        // and 4 give 4; 4 and 5 give 0.
                        if (iRevcodeNo <= 0)
                        {
                            isLcsDocument = true;
                            if (oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables[0].Rows.Count > 0)
                            {
                                if (oDsInput.Tables[0].Rows[0]["REV_ID"].ToString() != string.Empty && Convert.ToInt32(oDsInput.Tables[0].Rows[0]["REV_ID"].ToString()) != 0)
                                {
                                    iRevcodeNo = Convert.ToInt32(oDsInput.Tables[0].Rows[0]["REV_ID"].ToString());
                                    if (iRevcodeNo != 0)
                                    {
                                        DataRow[] drow = oDsInput.Tables[0].Select("REV_ID <>" + iRevcodeNo.ToString());
                                        if (drow != null && drow.Length != 0)
                                        {
                                            iRevcodeNo = 0;
                                        }
                                    }

                                }
                            }
                        }

                    }
                    else
                    {
                        return;
                    }
                }

                try
                {

                    // Second attempt for 0 or -1, which also covers an order without a series: row
                    // 0's non-zero REV_ID is used when no other row differs. Any exception here,
                    // for example with no input rows, is swallowed and the value stays as it was.
                    if ((iRevcodeNo == 0) || (iRevcodeNo == -1))
                    {
                        int iRev = 0; DataRow[] DrRow = null;
                        if (oDsInput.Tables[0].Rows[0]["REV_ID"].ToString() != string.Empty)
                        {
                            iRev = Convert.ToInt32(oDsInput.Tables[0].Rows[0]["REV_ID"].ToString());
                            if (iRev != 0)
                            {
                                DrRow = oDsInput.Tables[0].Select("REV_ID <>" + iRev.ToString());
                                if (DrRow != null && DrRow.Length == 0)
                                {
                                    iRevcodeNo = iRev;
                                }
                            }
                        }
                    }
                }
                catch { }
                // In any operation mode other than the enum's default value, the LCS flag is
                // dropped, which matters for the REV_NO check below.
                if (eMode != default(MultipleDocumentOperationMode)) isLcsDocument = false;
                string sRevNoFromProperty = string.Empty;
                bool bRevExists = false;
                if (oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables[0].Rows.Count > 0)
                {
                    // bRevExists becomes true when no input row has a non-empty REV_NO, that is,
                    // when every row is blank.
                    if (oDsInput.Tables[0].Select("isnull(REV_NO,'') <> ''").Length == 0) bRevExists = true;
                    // A stored REV_NO on row 0 makes row 0's REV_ID the series, replacing what was
                    // worked out above.
                    if (oDsInput.Tables[0].Rows[0]["REV_NO"].ToString() != string.Empty)
                    {
                        sRevNoFromProperty = oDsInput.Tables[0].Rows[0]["REV_NO"].ToString();
                        iRevcodeNo = Convert.ToInt32(oDsInput.Tables[0].Rows[0]["REV_ID"].ToString());
                        if (sRevNoFromProperty != string.Empty)
                        {
                            // Quotes are doubled for the filter expression; if any row has a
                            // different REV_NO, the common revision is dropped unless the document
                            // is LCS. Example: rows "A" and "B" on a non-LCS document leave it
                            // empty, so with bRevExists false nothing is bound.
                            dr_RevMapping = oDsInput.Tables[0].Select("REV_NO <>'" + sRevNoFromProperty.Replace("'", "''") + "'");
                            if (dr_RevMapping.Length != 0)
                            {
                                if (!isLcsDocument) sRevNoFromProperty = string.Empty;
                            }
                        }

                    }
                }
                if (sRevNoFromProperty.Length > 0 || bRevExists)
                {
                    // Same lazy load of the shared mapping cache as in ShowLCSRevSeries; iRetVal
                    // only records the success.
                    if (oDsRevisionSeriesMapping == null || oDsRevisionSeriesMapping.Tables.Count == 0 || oDsRevisionSeriesMapping.Tables[0].Rows.Count == 0)
                    {
                        //retriving revision mapping series id

                        string sMsg = string.Empty;
                        oList = new List<DocumentRevisionSeriesDetails>();
                        obj = new cDocument(ref oTools);
                        oDsRevisionSeriesMapping = new DataSet();
                        oList.Add(DocumentRevisionSeriesDetails.enmRevisionSeriesID);
                        if ((ReturnCode_Nucleus)obj.GetDocumentRevisionSeries
                            (oList, ref oDsRevisionSeriesMapping, ref sMsg) == ReturnCode_Nucleus.Success)
                        {
                            iRetVal = 1;
                        }
                    }



                    if (iRevcodeNo != -1)
                    {
                        if (oDsRevisionSeriesMapping != null && oDsRevisionSeriesMapping.Tables.Count > 0
                            && oDsRevisionSeriesMapping.Tables[0].Rows.Count > 0)
                        {
                            // revision sequence id in table collection set in sequencial order
                            if (iProRev_id > 0 && txtOrder.Text != string.Empty) iRevcodeNo = iProRev_id;

                            dr_RevMapping = oDsRevisionSeriesMapping.Tables[0].Select
                                ("REV_SERIES_ID=" + iRevcodeNo);

                            //checking the arrary,if exisit rivision aquired else returns rev_id
                            if (dr_RevMapping.Length != 0)
                            {
                                //copying the selected row to temp data set
                                oDsRevTemp = new DataSet();
                                // The matching rows are copied into the oDsRevTemp field, which
                                // ShowRevSeriesforUpdation also replaces.
                                oDsRevTemp.Merge(dr_RevMapping);
                                //setting the control datasource
                                if (eMode == MultipleDocumentOperationMode.Add)
                                {
                                    // In Add mode a blank row with INTERNAL_REV_NO -1 is added so
                                    // that the user can pick no revision; the ascending sort below
                                    // places it before the rows with higher internal numbers.
                                    DataRow dtr = oDsRevTemp.Tables[0].NewRow();
                                    dtr["REV_SERIES_ID"] = 0;
                                    dtr["INTERNAL_REV_NO"] = -1;
                                    dtr["EXTERNAL_REV_NO"] = string.Empty;
                                    oDsRevTemp.Tables[0].Rows.Add(dtr);
                                }

                                DataView dv = new DataView(oDsRevTemp.Tables[0]);
                                dv.Sort = "INTERNAL_REV_NO ASC";
                                // Binding a sorted DataView means the item order follows
                                // INTERNAL_REV_NO rather than the order of the rows in the cache.
                                cboRevisionSeriesMap.DataSource = dv;
                                cboRevisionSeriesMap.ValueMember = "INTERNAL_REV_NO";
                                cboRevisionSeriesMap.DisplayMember = "EXTERNAL_REV_NO";

                                if (cboRevisionSeriesMap.Items.Count > 0)
                                {
                                    // Binding selects the first item by itself, so the selection
                                    // is cleared to leave no revision chosen by default.
                                    cboRevisionSeriesMap.SelectedIndex = -1;
                                }
                                // When every input row is without a revision, the first item is
                                // preselected; in Add mode with internal numbers of 0 or more that
                                // is the blank row.
                                if (bRevExists)
                                {
                                    if (cboRevisionSeriesMap.Items.Count > 0) cboRevisionSeriesMap.SelectedIndex = 0;
                                }

                            }

                            // iRev_id records the series used; it is set even when no mapping rows
                            // matched and the picker stays empty.
                            iRev_id = iRevcodeNo;

                        }
                    }//end if (iRevcodeNo != -1)
                }
            }//end try
            catch (Exception ex)
            {
                sErrorMsg = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowRevSeries", this.Name, "Document");
                }
                catch
                {
                }
                MessageBox.Show(MsgManager.GetMessage("M_4285"), oTools.ApplicationName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);// 
            }
            finally
            {
                sQuery_store = null;
                obj = null;
                oList = null;
            }

        }

        /// <summary>
        /// Rebinds both revision pickers from the revision already stored on the input rows:
        /// cboRevisionSeriesMap gets the series of REV_ID, and cboUserRevNo gets the user revision
        /// REV_NO_VALUE from the series of LCS_REV_ID, or of REV_ID when that is empty. A value
        /// that differs between input rows is treated as absent.
        /// </summary>
        private void ShowRevSeriesforUpdation()
        {
            string[] sQuery_store = new string[1];
            int iRetVal = 0;                                                    //Return value of a procedure
            string sErrorMsg = string.Empty;                                    //string variable to hold error message in case of an error
            DataRow[] dr_RevMapping = null;                                       //Datarow variable to hold matching row while filtering from a dataset
            int iRevcodeNo = -1;
            string sRevNoFromProperty = string.Empty;
            string sUserRevNoFromProperty = string.Empty;
            int iRevcodeNoFromProperty = -1;
            int iUserRevcodeNoFromProperty = -1;
            List<DocumentRevisionSeriesDetails> oList = null;
            cDocument obj = null;
            try
            {
                // Both pickers are cleared first so an early exit or an unmatched series leaves
                // them empty.
                cboRevisionSeriesMap.DataSource = null;
                cboUserRevNo.DataSource = null;
                if (oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables[0].Rows.Count > 0)
                {
                    // REV_NO and REV_ID come from row 0; if any row has another REV_NO, the
                    // revision is dropped and nothing is bound below.
                    if (oDsInput.Tables[0].Rows[0]["REV_NO"].ToString() != string.Empty)
                    {
                        sRevNoFromProperty = oDsInput.Tables[0].Rows[0]["REV_NO"].ToString();
                        iRevcodeNoFromProperty = Convert.ToInt32(oDsInput.Tables[0].Rows[0]["REV_ID"].ToString());
                        if (sRevNoFromProperty != string.Empty)
                        {
                            dr_RevMapping = oDsInput.Tables[0].Select("REV_NO <>'" + sRevNoFromProperty.Replace("'", "''") + "'");
                            if (dr_RevMapping.Length != 0)
                            {
                                sRevNoFromProperty = string.Empty;
                            }
                        }

                    }
                    // The user revision's series is LCS_REV_ID, falling back to REV_ID; an empty
                    // REV_ID here throws into the catch.
                    if (oDsInput.Tables[0].Rows[0]["REV_NO_VALUE"].ToString() != string.Empty)
                    {
                        sUserRevNoFromProperty = oDsInput.Tables[0].Rows[0]["REV_NO_VALUE"].ToString();
                        if (oDsInput.Tables[0].Rows[0]["LCS_REV_ID"].ToString() != string.Empty)
                            iUserRevcodeNoFromProperty = Convert.ToInt32(oDsInput.Tables[0].Rows[0]["LCS_REV_ID"].ToString());
                        else
                            iUserRevcodeNoFromProperty = Convert.ToInt32(oDsInput.Tables[0].Rows[0]["REV_ID"].ToString());
                        if (sUserRevNoFromProperty != string.Empty)
                        {
                            // Rows with differing user revisions clear the value and set its
                            // series to 0, so neither user binding branch below runs.
                            dr_RevMapping = oDsInput.Tables[0].Select("REV_NO_VALUE <>'" + sUserRevNoFromProperty.Replace("'", "''") + "'");
                            if (dr_RevMapping.Length != 0)
                            {
                                sUserRevNoFromProperty = string.Empty;
                                iUserRevcodeNoFromProperty = 0;
                            }
                        }

                    }
                }
                // Both pickers are bound only when all input rows share one REV_NO.
                if (sRevNoFromProperty != string.Empty)
                {
                    if (oDsRevisionSeriesMapping == null || oDsRevisionSeriesMapping.Tables.Count == 0 || oDsRevisionSeriesMapping.Tables[0].Rows.Count == 0)
                    {
                        //retriving revision mapping series id

                        string sMsg = string.Empty;
                        oList = new List<DocumentRevisionSeriesDetails>();
                        obj = new cDocument(ref oTools);
                        oDsRevisionSeriesMapping = new DataSet();
                        oList.Add(DocumentRevisionSeriesDetails.enmRevisionSeriesID);
                        if ((ReturnCode_Nucleus)obj.GetDocumentRevisionSeries
                            (oList, ref oDsRevisionSeriesMapping, ref sMsg) == ReturnCode_Nucleus.Success)
                        {
                            iRetVal = 1;
                        }
                    }

                    if (oDsRevisionSeriesMapping != null && oDsRevisionSeriesMapping.Tables.Count > 0
                        && oDsRevisionSeriesMapping.Tables[0].Rows.Count > 0)
                    {
                        // revision sequence id in table collection set in sequencial order
                        if (iProRev_id > 0) iRevcodeNoFromProperty = iProRev_id;

                        dr_RevMapping = oDsRevisionSeriesMapping.Tables[0].Select
                            ("REV_SERIES_ID=" + iRevcodeNoFromProperty);
                        //checking the arrary,if exisit rivision aquired else returns rev_id
                        if (dr_RevMapping.Length != 0)
                        {
                            //copying the selected row to temp data set
                            oDsRevTemp = new DataSet();
                            oDsRevTemp.Merge(dr_RevMapping);
                            //setting the control datasource
                            if (eMode == MultipleDocumentOperationMode.Add)
                            {
                                // Add mode gets the same blank row with INTERNAL_REV_NO -1 as in
                                // ShowRevSeries, placed first by the ascending sort.
                                DataRow dtr = oDsRevTemp.Tables[0].NewRow();
                                dtr["REV_SERIES_ID"] = 0;
                                dtr["INTERNAL_REV_NO"] = -1;
                                dtr["EXTERNAL_REV_NO"] = string.Empty;
                                oDsRevTemp.Tables[0].Rows.Add(dtr);
                            }
                            // A second copy made without the blank row serves the user revision
                            // picker.
                            DataSet oDsTemp = new DataSet();
                            oDsTemp.Merge(dr_RevMapping);

                            DataView dv = new DataView(oDsRevTemp.Tables[0]);
                            dv.Sort = "INTERNAL_REV_NO ASC";
                            cboRevisionSeriesMap.DataSource = dv;
                            cboRevisionSeriesMap.DataSource = dv;
                            cboRevisionSeriesMap.ValueMember = "INTERNAL_REV_NO";
                            cboRevisionSeriesMap.DisplayMember = "EXTERNAL_REV_NO";

                            // iRev_id records the series whose revisions are now bound.
                            iRev_id = iRevcodeNoFromProperty;

                            // If the user revision and its series equal the system ones, the user
                            // picker shows the same series. Example: REV_NO "B", REV_ID 3,
                            // REV_NO_VALUE "B" and an empty LCS_REV_ID give series 3 and text "B"
                            // in both.
                            if (sRevNoFromProperty == sUserRevNoFromProperty && iRevcodeNoFromProperty == iUserRevcodeNoFromProperty)
                            {
                                cboUserRevNo.DataSource = oDsTemp.Tables[0].DefaultView;
                                cboUserRevNo.ValueMember = "INTERNAL_REV_NO";
                                cboUserRevNo.DisplayMember = "EXTERNAL_REV_NO";
                                cboUserRevNo.Text = sRevNoFromProperty;
                                cboUserRevNo.Tag = sRevNoFromProperty;
                            }
                            else if (iUserRevcodeNoFromProperty > 0)
                            {
                                // Otherwise the user picker lists the series of LCS_REV_ID.
                                // Example: LCS_REV_ID 7 with REV_NO_VALUE "C" binds series 7 and
                                // shows "C", while the system picker stays on series 3.
                                dr_RevMapping = oDsRevisionSeriesMapping.Tables[0].Select
                                      ("REV_SERIES_ID=" + iUserRevcodeNoFromProperty);
                                oDsTemp = new DataSet();
                                oDsTemp.Merge(dr_RevMapping);
                                cboUserRevNo.DataSource = oDsTemp.Tables[0].DefaultView;
                                cboUserRevNo.ValueMember = "INTERNAL_REV_NO";
                                cboUserRevNo.DisplayMember = "EXTERNAL_REV_NO";
                                cboUserRevNo.Text = sUserRevNoFromProperty;
                                cboUserRevNo.Tag = sUserRevNoFromProperty;
                            }
                            oDsTemp = null;

                        }
                    }
                }
                // The selection is cleared after binding, and the stored user revision is then set
                // again as Text so that it stays on display.
                cboUserRevNo.SelectedIndex = -1;
                // Text is restored only when a list is bound; with differing user revisions the
                // value is empty, so the text is left blank.
                if (cboUserRevNo.DataSource != null) cboUserRevNo.Text = sUserRevNoFromProperty;
            }//end try
            catch (Exception ex)
            {
                sErrorMsg = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowRevSeries", this.Name, "Document");
                }
                catch
                {
                }
                MessageBox.Show(MsgManager.GetMessage("M_4285"), oTools.ApplicationName,
                                     MessageBoxButtons.OK, MessageBoxIcon.Information);// 
            }
            finally
            {
                sQuery_store = null;
                obj = null;
                oList = null;
            }

        }

        /// <summary>
        /// Loads the sheet size list into cboSS from DOC_SIZE_MSTR, using SHT_DESC as the text and
        /// SHT_SIZE as the value, and leaves nothing selected.
        /// </summary>
        private void ShowSheetSize()
        {
            //initialisation
            int iRetVal = -1;
            string Message = "";
            string[] sQuery_Mstr = new string[1];
            try
            {
                // The UNION adds one row of NULLs as an empty choice; UNION also drops duplicate
                // size rows before the ORDER BY on the description.
                sQuery_Mstr[0] = "*, Select SHT_SIZE, SHT_DESC From DOC_SIZE_MSTR UNION SELECT NULL,NULL FROM DOC_SIZE_MSTR ORDER BY SHT_DESC";

                // The result lands in the oDsSheetSize field, which stays the data source of cboSS
                // after this call.
                iRetVal = oTools.GetData(oTools.Native, sQuery_Mstr, ref oDsSheetSize, ref Message);

                // On failure the method returns quietly, leaving cboSS with whatever binding it
                // had.
                if (iRetVal != 1)
                {
                    return;
                }

                if (oDsSheetSize != null && oDsSheetSize.Tables.Count > 0)
                {
                    cboSS.DataSource = oDsSheetSize.Tables[0].DefaultView;
                    cboSS.DisplayMember = "SHT_DESC";
                    cboSS.ValueMember = "SHT_SIZE";
                }
                // Clears the selection that binding makes by itself, so no size is chosen until
                // the user or later code picks one.
                cboSS.SelectedIndex = -1;

            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "ShowSheetSize", this.Name, "Document");
                }
                catch
                {
                }
                // Any exception is logged, with logging failures swallowed, and then reported with
                // the M_4332 message.
                MessageBox.Show(MsgManager.GetMessage("M_4332"), oTools.ApplicationName,
                                     MessageBoxButtons.OK, MessageBoxIcon.Information);// 
            }
            finally
            {

                sQuery_Mstr = null;
            }
        }
        #endregion
    }
}
