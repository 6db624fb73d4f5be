/*
 * Lets the user pick a genealogy for the documents loaded in oDsInput, then copies that
 * genealogy's settings onto every row of the DOCUMENTS table and switches the form between
 * correspondence and LCS layouts. The search object returns the chosen key in i. The key then
 * drives, in order, a security check, several DP_LEVEL_DOC lookups, the workflow lookup in
 * Get_WF_Name and a per-row project lookup in ORDER_MASTER. Form fields such as iCorrespondence,
 * iSameGenoId and iGENO_KEY are overwritten along the way. The method returns 1 on success, when
 * nothing is picked, or after the relation warning; -1 when security or the revision series check
 * refuses; and 0 when a distribution-type call picks a non-correspondence genealogy or any
 * exception is caught.
 */
using System;
using System.Data;
using System.Windows.Forms;
using WSecurity;
using Search;
using Utilities;
using Shared;
using WMsg;
using WBizLogics;
using Microsoft.VisualBasic.CompilerServices;
using System.Linq;
using static WBizLogics.CEnum;

namespace Document
{
    public partial class frmDocProperties : System.Windows.Forms.Form
    {
        private int GenelogyForSelectedDocuments()
        {
            // Holds the status of the latest GetData call; the method itself always returns
            // literal values, never this variable.
            int functionReturnValue = -1;
            int i = 0;
            string sExternalRevisionNo = string.Empty;
            int iInternalRevisionNo = -1;
            System.Data.DataTable dtgeno = new System.Data.DataTable();
            string[] sQuery = new string[1];
            string sError = string.Empty;
            int iTeamId = 0;
            int iIsAddAsReleased = 0;
            int iIsWorkFlowImplicit = 0;
            string sTeamName = string.Empty;
            int iDocTypeId = 0;
            int iCorrType = 0;
            string strDocSizeDescription = string.Empty;
            int iDocSize = -1;
            int iDocOriginType = -1;
            bool bCorrFound = false;
            Search.CommomSearch oSerach = new Search.CommomSearch(ref oTools);
            int[] intDocIndex = new int[100];
            int iDocSeriesId = 0;
            int iRevTmplId = -1;
            string sGenealogy = string.Empty;
            string sGenealogyTag = string.Empty;
            int DoucmentGenealogyId = -1;
            DataRow[] dRows = null;
            DataRow[] dRows1 = null;
            string ProjectRelation = string.Empty;
            bool bHasLinkAndReferDocuments = false;
            bool bIsRelationCall = false;
            try
            {
                // Call-from modes 1 and 2 are treated as relation calls, which skip the security
                // check and the correspondence hand-off to the search.
                if (((int)(eCallFrom)) == 1 || ((int)(eCallFrom)) == 2)
                {
                    bIsRelationCall = true;
                    if (oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables[0].Rows.Count > 0)
                    {
                        // int.TryParse leaves the id at 0 when the column does not parse, so the
                        // later "<= 0" test still passes in that case.
                        int.TryParse(oDsInput.Tables[0].Rows[0]["DOCUMENT_GENEALOGYID"].ToString(), out DoucmentGenealogyId);
                        ProjectRelation = oDsInput.Tables[0].Rows[0]["RELATION"].ToString();
                        // Counts the table-0 rows sharing the first row's RELATION. Example: 3
                        // rows in DOCUMENTS but only 2 matching rows gives a mismatch, a warning,
                        // and a return of 1 with nothing changed.
                        dRows1 = oDsInput.Tables[0].Select("RELATION='" + ProjectRelation + "'");
                        if (!(oDsInput.Tables["DOCUMENTS"].Rows.Count == dRows1.Length))
                        {
                            string Message = "Cannot change document genealogy,has link and refer documents";
                            MessageBox.Show(Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return 1;
                        }
                        else
                        {
                            bHasLinkAndReferDocuments = true;
                        }
                    }
                }

                // On every path shown above that reaches this line, either the id stays at or
                // below zero or the relation flag is set, so the selection always goes ahead.
                if ((DoucmentGenealogyId <= 0 || bHasLinkAndReferDocuments == true))
                {

                    if (intDocIndex.Length != 0)
                    {
                        // Keeps the genealogy shown before the pick, but only when both its text
                        // and tag are set. The comparison near the end uses it to detect that the
                        // same correspondence genealogy was picked again.
                        if (!(txtGenealogy.Text == string.Empty || txtGenealogy.Tag == null))
                        {
                            sGenealogy = txtGenealogy.Text;
                            sGenealogyTag = txtGenealogy.Tag.ToString();
                        }

                        if (!bIsRelationCall && eMode == MultipleDocumentOperationMode.Update)
                            oSerach.iGenoCorr = iCorrespondence;

                        // Get_Genealogy writes the chosen key into i and its rows into dtgeno. A
                        // -1 status is turned into an exception, so the catch block logs it, shows
                        // M_4318 and returns 0.
                        if (oSerach.Get_Genealogy(Shared.Enumerators.Objects.Document, ref i, ref dtgeno, ref sError, false) == -1)
                            throw (new Exception(sError));

                        // A cancelled or empty pick leaves i at 0 or dtgeno empty; this block is
                        // then skipped and the method returns 1 without touching the form or the
                        // rows.
                        if (i > 0 && dtgeno.Rows.Count > 0)
                        {
                            if (i > 0 && !bIsRelationCall)
                            {
                                sError = string.Empty;
                                WSecurity.CSecurity oSecureUtility = new WSecurity.CSecurity(ref this.oTools);
                                // Asks for Reference access on the chosen genealogy for the
                                // logged-in user. A refusal shows the security message in sError
                                // and returns -1 before any row is changed.
                                bool bCanContinue = oSecureUtility.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.Library, i, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Reference, ref sError);
                                if (bCanContinue == false)
                                {
                                    MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return -1;
                                }
                            }
                            System.Data.DataSet ds = new System.Data.DataSet();
                            int canChangeNumLogic = -1;
                            int revisionSeriesId = -1;
                            sQuery = new string[1];
                            System.Data.DataSet dsRevCorDTL = new System.Data.DataSet();
                            // Reads the numbering and revision settings of the chosen genealogy.
                            // With no matching row, canChangeNumLogic, iRevTmplId and
                            // revisionSeriesId keep -1 and iCorrespondence keeps its previous
                            // value.
                            sQuery[0] = "*,SELECT CAN_CHANGE_NUM_LOGIC,DOC_NUM_TMPL_ID,GENO_CORRES,REVISION_SERIES_ID FROM DP_LEVEL_DOC WHERE GENO_KEY = " + i;
                            if (oTools.GetData(oTools.Native, sQuery, ref dsRevCorDTL, ref sError) < 0)
                                throw (new Exception(sError));
                            if (dsRevCorDTL != null && dsRevCorDTL.Tables.Count > 0 && dsRevCorDTL.Tables[0].Rows.Count > 0)
                            {
                                try
                                {
                                    int.TryParse(dsRevCorDTL.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString(), out canChangeNumLogic);
                                    int.TryParse(dsRevCorDTL.Tables[0].Rows[0]["DOC_NUM_TMPL_ID"].ToString(), out iRevTmplId);
                                    // This overwrites the form-level iCorrespondence. A blank or
                                    // non-numeric GENO_CORRES makes TryParse store 0, which later
                                    // selects the non-correspondence layout.
                                    int.TryParse(dsRevCorDTL.Tables[0].Rows[0]["GENO_CORRES"].ToString(), out iCorrespondence);
                                    int.TryParse(dsRevCorDTL.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString(), out revisionSeriesId);
                                }
                                catch
                                {
                                }
                            }

                            // In Update mode, a genealogy bound to a revision series is accepted
                            // only if every document already uses that series. Example: with
                            // series 5, documents with REV_ID 5 and 7 give one row for "REV_ID
                            // <>5", so M_17201 is shown and -1 is returned.
                            if (eMode == MultipleDocumentOperationMode.Update)
                            {
                                if (revisionSeriesId > 0)
                                {
                                    if (oDsInput != null && oDsInput.Tables.Count > 0)
                                    {
                                        if (oDsInput.Tables.Contains("DOCUMENTS") && oDsInput.Tables["DOCUMENTS"].Rows.Count > 0)
                                        {
                                            dRows = oDsInput.Tables["DOCUMENTS"].Select("REV_ID <>" + revisionSeriesId);
                                            if (dRows != null && dRows.Length > 0)
                                            {
                                                MessageBox.Show(MsgManager.GetMessage("M_17201"), oTools.ApplicationName, MessageBoxButtons.OK,
                                                    MessageBoxIcon.Warning);
                                                return -1;
                                            }
                                        }
                                    }
                                }
                            }
                            // Distribution and transmittal calls require a correspondence
                            // genealogy. An empty or zero GENO_CORRES, or no DP_LEVEL_DOC row at
                            // all, shows M_2242 and returns 0. A failed query (-1) leaves
                            // bCorrFound false and lets the pick through.
                            if (eCallFrom == MultipleDocumentAccessMode.DistributeDocument || eCallFrom == MultipleDocumentAccessMode.TransmittalDocument || eCallFrom == MultipleDocumentAccessMode.CustomerTransmittalDocument)
                            {
                                sQuery[0] = "*,SELECT GENO_CORRES FROM DP_LEVEL_DOC WHERE GENO_KEY = " + i;
                                functionReturnValue = oTools.GetData(oTools.Native, sQuery, ref ds, ref sError);
                                if (functionReturnValue != -1)
                                {
                                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                                    {
                                        if (ds.Tables[0].Rows[0]["GENO_CORRES"].ToString() == string.Empty || Convert.ToInt32(ds.Tables[0].Rows[0]["GENO_CORRES"].ToString()) == 0)
                                        {
                                            bCorrFound = true;
                                        }
                                    }
                                    else
                                    {
                                        bCorrFound = true;
                                    }
                                }
                                if (bCorrFound)
                                {
                                    MessageBox.Show(MsgManager.GetMessage("M_2242"), oTools.ApplicationName, MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                                    return 0;
                                }
                            }
                            System.Data.DataSet dsFinale = new System.Data.DataSet();
                            // The outer joins keep the DP_LEVEL_DOC row even when the team,
                            // revision series or sheet size is missing. Those columns then come
                            // back empty, which the empty-string checks below skip.
                            sQuery[0] = "*,SELECT  SHT_SIZE,SHT_DESC,REV_SERIES_DTL_MSTR.REV_SERIES_ID,REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO,REV_SERIES_DTL_MSTR.INTERNAL_REV_NO, WF_TEAM_MST.WF_TEAM_NAME, DP_LEVEL_DOC.GENO_KEY, DP_LEVEL_DOC.CORRESPONDENCE_TYPE, "
                                        + " DP_LEVEL_DOC.WORK_FLOW_TEAM_ID,DP_LEVEL_DOC.GENO_CORRES " +
                                        " FROM " +
                                        " DP_LEVEL_DOC LEFT OUTER JOIN " +
                                        " WF_TEAM_MST ON DP_LEVEL_DOC.WORK_FLOW_TEAM_ID = WF_TEAM_MST.WF_TEAM_ID LEFT OUTER JOIN " +
                                        " REV_SERIES_DTL_MSTR ON DP_LEVEL_DOC.REVISION_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID " +
                                        " LEFT OUTER JOIN DOC_SIZE_MSTR ON DOC_SIZE_MSTR.SHT_SIZE = DP_LEVEL_DOC.SHEET_SIZE_ID " +
                                        " WHERE " +
                                        " DP_LEVEL_DOC.GENO_KEY = " + i;
                            functionReturnValue = oTools.GetData(oTools.Native, sQuery, ref dsFinale, ref sError);
                            if (dsFinale != null && dsFinale.Tables.Count > 0 && dsFinale.Tables[0].Rows.Count > 0)
                            {
                                // Only GENO_CORRES equal to 1 marks the documents as
                                // correspondence; any other value leaves iDocTypeId at 0.
                                // Convert.ToInt32 throws on non-numeric text, which lands in the
                                // catch block.
                                if (dsFinale.Tables[0].Rows[0]["GENO_CORRES"].ToString() != string.Empty && Convert.ToInt32(dsFinale.Tables[0].Rows[0]["GENO_CORRES"].ToString()) == 1)
                                {
                                    iDocTypeId = 1;
                                }
                                if (dsFinale.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() != string.Empty)
                                {
                                    iDocSeriesId = Convert.ToInt32(dsFinale.Tables[0].Rows[0]["REV_SERIES_ID"].ToString());
                                }
                                if (dsFinale.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString() != string.Empty)
                                {
                                    sExternalRevisionNo = dsFinale.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                                }
                                if (dsFinale.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString() != string.Empty)
                                {
                                    iInternalRevisionNo = Convert.ToInt32(dsFinale.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString());
                                }
                                // Sheet size is taken only when both the size id and its
                                // description are present; otherwise iDocSize stays -1 and the
                                // rows' sheet columns are left as they were.
                                if (dsFinale.Tables[0].Rows[0]["SHT_SIZE"].ToString() != string.Empty && dsFinale.Tables[0].Rows[0]["SHT_DESC"].ToString() != string.Empty)
                                {
                                    strDocSizeDescription = dsFinale.Tables[0].Rows[0]["SHT_DESC"].ToString();
                                    iDocSize = Convert.ToInt32(dsFinale.Tables[0].Rows[0]["SHT_SIZE"].ToString());
                                }
                                if (dsFinale.Tables[0].Rows[0]["CORRESPONDENCE_TYPE"].ToString() != string.Empty)
                                {
                                    iCorrType = Convert.ToInt32(dsFinale.Tables[0].Rows[0]["CORRESPONDENCE_TYPE"].ToString());
                                }
                            }

                            // Fills the team name and id plus the add-as-released and
                            // implicit-workflow flags that decide the workflow columns of each row
                            // below.
                            Get_WF_Name(i, ref sTeamName, ref iTeamId, ref iIsAddAsReleased, ref iIsWorkFlowImplicit);
                            iSameGenoId = i;
                            // In Add mode the workflow box shows the team only for a genealogy
                            // that is not added as released and has a named team with a positive
                            // id; in every other case it is cleared.
                            if (eMode == MultipleDocumentOperationMode.Add)
                            {
                                if (iIsAddAsReleased == 0 && sTeamName.Length > 0 && iTeamId > 0)
                                {
                                    txtWorkflow.Text = sTeamName.ToString();
                                    txtWorkflow.Tag = iTeamId;
                                }
                                else
                                {
                                    txtWorkflow.Text = "";
                                    txtWorkflow.Tag = "";
                                }

                            }

                            // Each document gets the same genealogy values. The genealogy box and
                            // iGENO_KEY are also set inside the loop, so they change only when
                            // DOCUMENTS has at least one row.
                            foreach (System.Data.DataRow drDocumentRow in oDsInput.Tables["DOCUMENTS"].Rows)
                            {
                                txtGenealogy.Text = dtgeno.Rows[0]["GENEALOGY_STRING"].ToString();
                                txtGenealogy.Tag = i; //Pass Genealogy Key
                                iGENO_KEY = i; //Pass Genealogy Id
                                drDocumentRow["GENO_TYPE"] = iDocTypeId;
                                if (iDocTypeId == 1)
                                {
                                    drDocumentRow["DOCUMENT_TYPE"] = "Correspondence";
                                }
                                else
                                {
                                    drDocumentRow["DOCUMENT_TYPE"] = "Documents";
                                }
                                // Released documents get their workflow cleared outright. These
                                // five columns are written without the Columns.Contains guard used
                                // in the else branch, so they must exist in DOCUMENTS.
                                if (iIsAddAsReleased == 1)
                                {
                                    drDocumentRow["ADD_AS_RELEASED"] = iIsAddAsReleased;
                                    drDocumentRow["WF_TEAM_NAME"] = string.Empty;
                                    drDocumentRow["WF_TEAM_ID"] = 0;
                                    drDocumentRow["IS_WORKFLOW"] = 0;
                                    drDocumentRow["IS_GUIDED"] = 0;
                                }
                                else
                                {
                                    if (oDsInput.Tables["DOCUMENTS"].Columns.Contains("ADD_AS_RELEASED"))
                                        drDocumentRow["ADD_AS_RELEASED"] = iIsAddAsReleased;
                                    // Both branches write the same team values and the same
                                    // IS_WORKFLOW rule (0 for bFromRelTransDocAdd, otherwise the
                                    // implicit flag). They differ only in IS_GUIDED: 1 when a real
                                    // team exists, 0 otherwise.
                                    if (!(sTeamName == string.Empty || iTeamId == 0))
                                    {
                                        if (oDsInput.Tables["DOCUMENTS"].Columns.Contains("WF_TEAM_NAME"))
                                            drDocumentRow["WF_TEAM_NAME"] = sTeamName.ToString();
                                        if (oDsInput.Tables["DOCUMENTS"].Columns.Contains("WF_TEAM_ID"))
                                            drDocumentRow["WF_TEAM_ID"] = iTeamId;
                                        if (oDsInput.Tables["DOCUMENTS"].Columns.Contains("DOC_WF_TEAM_ID"))
                                            drDocumentRow["DOC_WF_TEAM_ID"] = iTeamId;
                                        if (oDsInput.Tables["DOCUMENTS"].Columns.Contains("IS_WORKFLOW"))
                                        {
                                            if (bFromRelTransDocAdd)
                                                drDocumentRow["IS_WORKFLOW"] = 0;
                                            else
                                                drDocumentRow["IS_WORKFLOW"] = iIsWorkFlowImplicit;
                                        }
                                        if (oDsInput.Tables["DOCUMENTS"].Columns.Contains("IS_GUIDED"))
                                            drDocumentRow["IS_GUIDED"] = 1;
                                    }
                                    else
                                    {
                                        if (oDsInput.Tables["DOCUMENTS"].Columns.Contains("WF_TEAM_NAME"))
                                            drDocumentRow["WF_TEAM_NAME"] = sTeamName.ToString();
                                        if (oDsInput.Tables["DOCUMENTS"].Columns.Contains("WF_TEAM_ID"))
                                            drDocumentRow["WF_TEAM_ID"] = iTeamId;
                                        if (oDsInput.Tables["DOCUMENTS"].Columns.Contains("DOC_WF_TEAM_ID"))
                                            drDocumentRow["DOC_WF_TEAM_ID"] = iTeamId;
                                        if (oDsInput.Tables["DOCUMENTS"].Columns.Contains("IS_WORKFLOW"))
                                        {
                                            if (bFromRelTransDocAdd)
                                                drDocumentRow["IS_WORKFLOW"] = 0;
                                            else
                                                drDocumentRow["IS_WORKFLOW"] = iIsWorkFlowImplicit;
                                        }
                                        if (oDsInput.Tables["DOCUMENTS"].Columns.Contains("IS_GUIDED"))
                                            drDocumentRow["IS_GUIDED"] = 0;
                                    }
                                }

                                string[] oQryMasDoc = new string[1];
                                System.Data.DataSet dsMasDoc = new System.Data.DataSet();
                                int iDocSeriesIdNew = -1;
                                // Looks up the project's own revision series only for a real
                                // project id, meaning not empty, "-2" or "0". iDocSeriesIdNew
                                // stays -1 whenever the lookup is skipped, fails, or finds no
                                // value.
                                if (drDocumentRow["PROJECT_ID"].ToString().Length > 0 && drDocumentRow["PROJECT_ID"].ToString() != "-2"
                                    && drDocumentRow["PROJECT_ID"].ToString() != "0")
                                {
                                    oQryMasDoc[0] = "*,SELECT DOC_REV_SERIES_ID " +
                                                       " FROM ORDER_MASTER" +
                                                       " WHERE ORDER_ID =" + Convert.ToInt32(drDocumentRow["PROJECT_ID"].ToString());
                                    functionReturnValue = oTools.GetData(oTools.Native, oQryMasDoc, ref dsMasDoc, ref sError);
                                    if (functionReturnValue == 1)
                                    {
                                        if (dsMasDoc != null && dsMasDoc.Tables.Count > 0 && dsMasDoc.Tables[0].Rows.Count > 0)
                                        {
                                            if (dsMasDoc.Tables[0].Rows[0]["DOC_REV_SERIES_ID"].ToString() != string.Empty)
                                            {
                                                iDocSeriesIdNew = Convert.ToInt32(dsMasDoc.Tables[0].Rows[0]["DOC_REV_SERIES_ID"].ToString());
                                            }
                                            else
                                            {
                                                iDocSeriesIdNew = -1;
                                            }
                                        }
                                        else
                                        {
                                            iDocSeriesIdNew = -1;
                                        }
                                    }
                                }
                                dsMasDoc = null;
                                oQryMasDoc = null;
                                // The genealogy's revision series is applied when the row has no
                                // REV_ID or its project has no series. Example: a project with
                                // series 12 and a filled REV_ID keeps its revision; a project
                                // without a series gets the genealogy's values. It is never
                                // applied in Update mode and only when the genealogy has both a
                                // series and an external revision number.
                                if (drDocumentRow["REV_ID"].ToString() == string.Empty || iDocSeriesIdNew == 0 || iDocSeriesIdNew == -1)
                                {
                                    if (iDocSeriesId != 0 && sExternalRevisionNo != string.Empty)
                                    {
                                        if (eMode != MultipleDocumentOperationMode.Update)
                                        {
                                            drDocumentRow["REV_ID"] = iDocSeriesId;
                                            drDocumentRow["REV_NO"] = sExternalRevisionNo;
                                            drDocumentRow["REV_NO_ID"] = iInternalRevisionNo;
                                        }
                                    }

                                }
                                if (strDocSizeDescription != string.Empty && iDocSize != -1)
                                {
                                    drDocumentRow["SHEET_DESC"] = strDocSizeDescription;
                                    drDocumentRow["SHEETSIZE_ID"] = iDocSize;
                                }
                                // Correspondence type 1 maps to INCOMING and 2 to OUTGOING. Any
                                // other value leaves the row's column unchanged.
                                if (iCorrType == 1)
                                {
                                    drDocumentRow["CORRESPONDENCE_TYPE"] = "INCOMING";
                                }
                                else if (iCorrType == 2)
                                {
                                    drDocumentRow["CORRESPONDENCE_TYPE"] = "OUTGOING";
                                }
                                if (i > 0)
                                {
                                    // In Add mode the origin type comes from the chosen genealogy.
                                    // When the row's current type is missing or different, the
                                    // type and its description are replaced and DOC_ORIGIN and
                                    // DOC_ORIGIN_NAME are cleared, so an origin picked under
                                    // another type does not stay on the row.
                                    if (eMode == MultipleDocumentOperationMode.Add)
                                    {
                                        DocumentTools oDocTool = new DocumentTools(ref oTools);
                                        string orginType = string.Empty;
                                        oDocTool.GetDocOriginType(i, ref iDocOriginType, ref orginType);
                                        if (!(drDocumentRow["DOC_ORIGIN_TYPE"] != System.DBNull.Value && drDocumentRow["DOC_ORIGIN_TYPE"].ToString().Length > 0
                                            && oTools.ConvertToInt(drDocumentRow["DOC_ORIGIN_TYPE"].ToString()) == iDocOriginType))
                                        {
                                            drDocumentRow["DOC_ORIGIN_TYPE"] = iDocOriginType;
                                            drDocumentRow["DOC_ORIGIN_TYPE_DESCR"] = orginType;
                                            drDocumentRow["DOC_ORIGIN"] = System.DBNull.Value;
                                            drDocumentRow["DOC_ORIGIN_NAME"] = System.DBNull.Value;
                                        }
                                    }

                                }
                                // Copies the numbering settings read from DP_LEVEL_DOC: -1 when no
                                // row was found, 0 when the stored value did not parse.
                                if (oDsInput.Tables["DOCUMENTS"].Columns.Contains("CAN_CHANGE_NUM_LOGIC"))
                                    drDocumentRow["CAN_CHANGE_NUM_LOGIC"] = canChangeNumLogic;
                                if (oDsInput.Tables["DOCUMENTS"].Columns.Contains("DOC_NUM_TMPL_ID"))
                                    drDocumentRow["DOC_NUM_TMPL_ID"] = iRevTmplId;
                            }

                            SetGenealogyOriginType();

                            // Picking the same correspondence genealogy again returns here. The
                            // reset below, which clears the replied-by and reply-expected fields,
                            // is then skipped and their entries are kept.
                            if (iCorrespondence == 1 && sGenealogyTag == txtGenealogy.Tag.ToString() && sGenealogy == txtGenealogy.Text.ToString())
                                return 1;
                            // Correspondence layout: enables the correspondence panel, disables
                            // LCS details and the user revision combo, unchecks reply-required and
                            // the receive-back date, and hides or clears the reply fields.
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
                                txtrepliedby.Text = "";
                                txtrepliedby.Tag = "";
                                txtRepExpectedfrom.Text = "";
                                txtRepExpectedfrom.Tag = "";
                                btnLcsClear.Enabled = false;
                                lblAreplayDate.Visible = false;
                                dtpActReReceDate.Visible = false;
                                btnLcsDetails.Enabled = false;
                                cboUserRevNo.Enabled = false;
                            }
                            else
                            {
                                // Document layout: the LCS group and the user revision combo are
                                // re-enabled. The LCS clear and details buttons are enabled only
                                // outside Update mode.
                                pnlCorr.Enabled = false;
                                gcCorrespondenceDetails.Enabled = false;
                                guLcsDetails.Enabled = true;
                                cboUserRevNo.Enabled = true;
                                if (eMode != MultipleDocumentOperationMode.Update)
                                {
                                    btnLcsClear.Enabled = true;
                                    btnLcsDetails.Enabled = true;
                                }
                            }
                        }
                    }
                }
                return 1;

            }
            catch (System.Exception ex)
            {
                // Logging sits in its own try so that a logging failure still lets the user see
                // M_4318 and the method return 0.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
                MessageBox.Show(MsgManager.GetMessage("M_4318"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return 0;
            }
            finally
            {
                dtgeno = null;
                intDocIndex = null;
                oSerach = null;
            }
        }
    }
}
