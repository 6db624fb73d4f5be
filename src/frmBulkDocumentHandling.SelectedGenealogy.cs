/*
 * Reassigns a genealogy to documents in the bulk document grid and re-derives the properties that
 * depend on it: correspondence kind, revision series and numbers, sheet size, workflow team,
 * origin type, numbering logic and expected dates. The user picks the genealogy through
 * CommomSearch.Get_Genealogy. The method then checks read-write genealogy security and
 * correspondence rules, reads the genealogy's settings from DP_LEVEL_DOC and writes them into each
 * affected row. Outside XML upload the affected rows are the selected rows of gvDocuments; in XML
 * upload they are the documents tied to the tasks selected in grdTask. Grid sorting is suspended
 * for the whole run and resumed once, whether the method finishes, returns early or fails, and
 * custom characteristics are prepared afterwards when a genealogy was chosen.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using Nucleus_GateWay;
using WSecurity;
using Shared;
using Lassalle.Flow;
using FileManager;
using Search;
using WMsg;
using WBizLogics;
using System.Linq;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Document
{
    public partial class frmBulkDocumentHandling : Form
    {
        /// <summary>
        /// Works on shared form state: oDsGrid (its Documents table and, when present, Tasks), the
        /// grids gvDocuments, grdDocuments and grdTask, eCallFrom, and fields such as
        /// bInherit_PFRules_OnGenoChange, ExplicitGenoChangeCount and iDOcOriginType. Errors raised
        /// inside are logged and shown as a message box instead of reaching the caller.
        /// </summary>
        private void GenelogyForSelectedDocuments()
        {
            // Holds return codes from GetData, Get_Genealogy and PrepareCustomCharacteristics; -1
            // from the first two is treated as failure.
            int iReturn = -1;
            // Passed by reference to Get_Genealogy, so it both enters the search and receives the
            // chosen key; 0 or less means no usable genealogy and no row is changed.
            int iGenKey = 0;
            string sRevNo = string.Empty;
            int iRevNo = -1;
            System.Data.DataTable oDTGenealogy = new System.Data.DataTable();
            string[] strSQLQuery = new string[1];
            string sErrorMsg = string.Empty;
            DataSet ods = null;
            // The preallocated array is replaced by the grid's selected handles before it is read.
            int[] rows = new int[100];
            DataRow oRow = null;
            DataRow oRowNew = null;
            GridView view = null;
            int iGenoType = 0;
            int iRevId = 0;
            int iWFId = 0;
            int iIsRelease = 0;
            int iGenoWorkFlow = 0;
            string sTeamName = string.Empty;
            int iCorrespType = 0;
            //For Sheet Size
            string sShtDesc = string.Empty;
            // Stays -1 when no sheet size is found; sheet values are written to rows only when
            // this changed and the description is non-empty.
            int iShtSize = -1;
            // Set during save-as-correspondence calls when the chosen genealogy is not marked as
            // correspondence (GENO_CORRES empty or 0, or no DP_LEVEL_DOC row); it can block the
            // change.
            bool blnCorrespondenceOlny = false;
            CommomSearch search = new CommomSearch(ref oTools);
            System.Data.DataTable oDTTemp = new System.Data.DataTable();
            string sDocOriginTypeDescr = string.Empty;
            int iOriginType = 0;
            // Both stay -1 when DP_LEVEL_DOC has no row for the genealogy; int.TryParse sets them
            // to 0 when a row exists but the value is not a number, so rows receive -1, 0 or the
            // stored value.
            int iCanChangeNumLogic = -1, iDocNumTempId = -1;
            // Scratch table with the Documents schema, used to hand one row at a time to
            // SetDateForCorrespondance.
            DataSet clsDatasetDocuments = null;
            DocumentTools clsDocumentTools = null;
            string[] strSQLQuery1 = new string[1];
            DataSet dsGetRevisonNos = new DataSet();
            DataSet dsGetRevisonNos1 = new DataSet();
            bool blnGenoSecurity = false;
            // Records that EndSort was already called, so the BeginSort below is matched by a
            // single EndSort across early returns and the finally block.
            bool blnEndSort = false;
            try
            {
                try
                {
                    // Sorting is suspended while many cells are rewritten; every exit path must
                    // resume it, which is why each early return calls EndSort and sets blnEndSort
                    // first.
                    gvDocuments.BeginSort();
                    // Passes the form's task-origin flag to the search object before the genealogy
                    // is picked.
                    if (bFromTaskRelatedItem == true)
                        search.bFromTaskDefault = true;
                    else
                        search.bFromTaskDefault = false;
                    // The non-upload path edits the selected document rows in place; the XML
                    // upload path edits copies of the rows tied to the selected tasks and merges
                    // them back.
                    if (eCallFrom != CEnum.MultipleDocumentAccessMode.XMLUpload)
                    {
                        if (gvDocuments.SelectedRowsCount > 0)
                        {
                            // These handles come from the focused view and only gate the work; the
                            // loops below read gvDocuments' own selection.
                            rows = (grdDocuments.FocusedView as ColumnView).GetSelectedRows();
                            if (rows.Length > 0)
                            {
                                // Each pass overwrites iGenKey, so it enters Get_Genealogy holding
                                // the genealogy key of the last selected row, for example 15 when
                                // the selected rows hold 12 and then 15.
                                foreach (int sourceHandle in gvDocuments.GetSelectedRows())
                                {
                                    DataRow dr = gvDocuments.GetDataRow(sourceHandle);
                                    oRow = gvDocuments.GetDataRow(sourceHandle);

                                    iGenKey = oTools.ConvertToInt(dr["DOCUMENT_GENEALOGYID"].ToString());
                                }
                                // On return iGenKey holds the chosen key and oDTGenealogy its
                                // rows; a -1 result is thrown so the outer catch logs it and shows
                                // the generic message.
                                iReturn = search.Get_Genealogy(Enumerators.Objects.Document, ref iGenKey, ref oDTGenealogy, ref sErrorMsg, false);
                                if (iReturn == -1)
                                    throw new Exception(sErrorMsg);
                                // With a non-positive key no row is changed, yet AssignWorkflow,
                                // FillTaskCustomProperty and rebinding below still run.
                                if (iGenKey > 0)
                                {
                                    // Both a positive key and at least one genealogy row are
                                    // required before any check or update.
                                    if (oDTGenealogy.Rows.Count > 0)
                                    {
                                        DataSet clsDataSet;
                                        if (iGenKey > 0)
                                        {
                                            // Check for geno security
                                            sErrorMsg = string.Empty;
                                            // The user needs read-write access to the chosen
                                            // genealogy; without it the security message is shown
                                            // and no row is touched.
                                            WSecurity.CSecurity clsSecurity = new WSecurity.CSecurity(ref oTools);
                                            blnGenoSecurity = clsSecurity.SM_CheckGenealogySecurity(NucleusEnumerators.Nucleus_Objects.GenerationCode, iGenKey, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.RW, ref sErrorMsg);
                                            if (!blnGenoSecurity)
                                            {
                                                if (!blnEndSort)
                                                    gvDocuments.EndSort();
                                                blnEndSort = true;
                                                System.Windows.Forms.MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                // The finally block still runs but sees blnEndSort
                                                // set, so sorting is not resumed a second time.
                                                return;
                                            }
                                        }
                                        // Incremented once per accepted pick, not once per row.
                                        ExplicitGenoChangeCount++;
                                        strSQLQuery = new string[1];
                                        clsDataSet = new DataSet();
                                        // Reads the genealogy's document-numbering settings, which
                                        // are later copied to every updated row.
                                        strSQLQuery[0] = "*,SELECT CAN_CHANGE_NUM_LOGIC,DOC_NUM_TMPL_ID FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iGenKey.ToString();
                                        if (oTools.GetData(oTools.Native, strSQLQuery, ref clsDataSet, ref sErrorMsg) < 0)
                                            throw new Exception(sErrorMsg);
                                        // Only the first returned row is read; with no row both
                                        // values stay -1.
                                        if (clsDataSet != null && clsDataSet.Tables.Count > 0 && clsDataSet.Tables[0].Rows.Count > 0)
                                        {
                                            try
                                            {
                                                // The surrounding try swallows column lookup
                                                // failures, leaving whichever of the two values was
                                                // already parsed.
                                                int.TryParse(clsDataSet.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString(), out iCanChangeNumLogic);
                                                int.TryParse(clsDataSet.Tables[0].Rows[0]["DOC_NUM_TMPL_ID"].ToString(), out iDocNumTempId);
                                            }
                                            catch { }
                                        }
                                        // Save-as-correspondence calls may only take a genealogy
                                        // flagged as correspondence, and the block applies only
                                        // when the form's iCorrespondenceOlny is 1.
                                        if (eCallFrom == CEnum.MultipleDocumentAccessMode.SaveAsIntray || eCallFrom == CEnum.MultipleDocumentAccessMode.SaveAsLetterOut || eCallFrom == CEnum.MultipleDocumentAccessMode.SaveAsLetterIn)
                                        {
                                            strSQLQuery[0] = "*,SELECT GENO_CORRES FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iGenKey.ToString();
                                            // If this query fails with -1 the flag stays false and
                                            // the change is allowed.
                                            if (oTools.GetData(oTools.Native, strSQLQuery, ref dsGetRevisonNos, ref sErrorMsg) != -1)
                                            {
                                                if (dsGetRevisonNos != null && dsGetRevisonNos.Tables.Count > 0 && dsGetRevisonNos.Tables[0].Rows.Count > 0)
                                                {
                                                    // An empty GENO_CORRES counts as 0, so only a
                                                    // non-zero value passes; a non-numeric value makes
                                                    // Convert.ToInt32 throw into the outer catch.
                                                    if (dsGetRevisonNos.Tables[0].Rows[0]["GENO_CORRES"].ToString() == string.Empty || Convert.ToInt32(dsGetRevisonNos.Tables[0].Rows[0]["GENO_CORRES"].ToString()) == 0)
                                                    {
                                                        blnCorrespondenceOlny = true;
                                                    }

                                                }
                                                else
                                                {
                                                    blnCorrespondenceOlny = true;
                                                }
                                            }

                                            // Example: GENO_CORRES 0 with iCorrespondenceOlny 1
                                            // stops here with a warning; with iCorrespondenceOlny
                                            // 0 the genealogy is accepted anyway.
                                            if (blnCorrespondenceOlny == true)
                                            {
                                                if (iCorrespondenceOlny == 1)
                                                {
                                                    if (!blnEndSort)
                                                        gvDocuments.EndSort();
                                                    blnEndSort = true;
                                                    System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_2242"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                    return;
                                                }
                                            }
                                        }

                                        ods = new DataSet();
                                        // Returns one row per genealogy joined with its workflow
                                        // team, revision series and sheet size; the LEFT OUTER
                                        // JOINs keep the genealogy row when any of these is unset,
                                        // leaving those columns empty.
                                        strSQLQuery[0] = "*,SELECT " +
                                                         " SHT_SIZE,SHT_DESC,REV_SERIES_DTL_MSTR.REV_SERIES_ID,REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO,REV_SERIES_DTL_MSTR.INTERNAL_REV_NO, WF_TEAM_MST.WF_TEAM_NAME, DP_LEVEL_DOC.GENO_KEY, DP_LEVEL_DOC.CORRESPONDENCE_TYPE,  " +
                                                         " DP_LEVEL_DOC.WORK_FLOW_TEAM_ID,DP_LEVEL_DOC.GENO_CORRES  FROM     " +
                                                         " DP_LEVEL_DOC LEFT OUTER JOIN " +
                                                         " WF_TEAM_MST ON DP_LEVEL_DOC.WORK_FLOW_TEAM_ID = WF_TEAM_MST.WF_TEAM_ID LEFT OUTER JOIN " +
                                                         " REV_SERIES_DTL_MSTR ON DP_LEVEL_DOC.REVISION_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID " +
                                                         " LEFT OUTER JOIN DOC_SIZE_MSTR ON DOC_SIZE_MSTR.SHT_SIZE = DP_LEVEL_DOC.SHEET_SIZE_ID " +
                                                         " WHERE DP_LEVEL_DOC.GENO_KEY = " + iGenKey.ToString();
                                        // The return code is not checked; an empty result just
                                        // leaves the defaults (-1, 0 or empty) in place.
                                        iReturn = oTools.GetData(oTools.Native, strSQLQuery, ref ods, ref sErrorMsg);
                                        if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                                        {
                                            // Only GENO_CORRES exactly 1 marks correspondence; any
                                            // other value leaves iGenoType 0, meaning ordinary
                                            // documents.
                                            if (ods.Tables[0].Rows[0]["GENO_CORRES"].ToString() != string.Empty && Convert.ToInt32(ods.Tables[0].Rows[0]["GENO_CORRES"].ToString()) == 1)
                                            {
                                                iGenoType = 1;
                                            }
                                            // REV_SERIES_ID, INTERNAL_REV_NO, SHT_SIZE and
                                            // CORRESPONDENCE_TYPE go through Convert.ToInt32, so a
                                            // non-numeric value throws into the outer catch before
                                            // any row is changed.
                                            if (ods.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() != string.Empty)
                                            {
                                                iRevId = System.Convert.ToInt32(ods.Tables[0].Rows[0]["REV_SERIES_ID"].ToString());
                                            }
                                            if (ods.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString() != string.Empty)
                                            {
                                                sRevNo = ods.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                                            }
                                            if (ods.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString() != string.Empty)
                                            {
                                                iRevNo = System.Convert.ToInt32(ods.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString());
                                            }
                                            // Sheet size is taken only when both the id and its
                                            // description are present; a size without a
                                            // description is ignored.
                                            if (ods.Tables[0].Rows[0]["SHT_SIZE"].ToString() != string.Empty)
                                            {
                                                if (ods.Tables[0].Rows[0]["SHT_DESC"].ToString() != string.Empty)
                                                {
                                                    sShtDesc = ods.Tables[0].Rows[0]["SHT_DESC"].ToString();
                                                    iShtSize = Convert.ToInt32(ods.Tables[0].Rows[0]["SHT_SIZE"].ToString());
                                                }
                                            }
                                            // Values 1 and 2 become INCOMING and OUTGOING on each
                                            // row below; any other value leaves the row's
                                            // correspondence type unchanged.
                                            if (ods.Tables[0].Rows[0]["CORRESPONDENCE_TYPE"].ToString() != string.Empty)
                                            {
                                                iCorrespType = Convert.ToInt32(ods.Tables[0].Rows[0]["CORRESPONDENCE_TYPE"].ToString());
                                            }

                                        }
                                        // Fills team name, team id, release flag and workflow flag
                                        // for the genealogy; these drive the workflow columns
                                        // written on each row.
                                        Get_WF_Name(iGenKey, ref sTeamName, ref iWFId, ref iIsRelease, ref iGenoWorkFlow);
                                        clsDatasetDocuments = new DataSet();
                                        // Merging and then clearing yields a table with the
                                        // Documents schema and no rows, reused for every row
                                        // below.
                                        clsDatasetDocuments.Merge(oDsGrid.Tables["Documents"]);
                                        clsDatasetDocuments.Tables[0].Rows.Clear();
                                        clsDocumentTools = new DocumentTools(ref oTools);
                                        // Walks the same selection again; each row is rewritten in
                                        // place in oDsGrid through the grid's DataRow.
                                        foreach (int sourceHandle in gvDocuments.GetSelectedRows())
                                        {

                                            // dr and oRow refer to the same DataRow, so oRow holds
                                            // the last processed row after the loop.
                                            DataRow dr = gvDocuments.GetDataRow(sourceHandle);
                                            oRow = gvDocuments.GetDataRow(sourceHandle);

                                            //This flag is used to set the Inherit PF Rules Checkbox in Bulk Document Screen.
                                            if (iGenKey != oTools.ConvertToInt(dr["DOCUMENT_GENEALOGYID"].ToString()))
                                                bInherit_PFRules_OnGenoChange = true;
                                            else
                                                bInherit_PFRules_OnGenoChange = false;
                                            #region "Temoplate wise Genealogy Check"
                                            string[] strSQLQuery2 = new string[1];
                                            DataSet dsSQExisearch = new DataSet();
                                            // Rows that carry a template are checked against the
                                            // templates linked to the new genealogy.
                                            if (dr.Table.Columns.Contains("TEMPLATE_ID"))
                                            {
                                                // The template id is converted with ConvertToInt and
                                                // placed into the query as a number.
                                                strSQLQuery2[0] = "*,SELECT* FROM DOC_GENO_TEMPLATES WHERE TEMPLATE_ID = " + oTools.ConvertToInt(Convert.ToString(dr["TEMPLATE_ID"])).ToString();
                                                iReturn = oTools.GetData(oTools.Native, strSQLQuery2, ref dsSQExisearch, ref sErrorMsg);
                                            }
                                            // Only a lookup returning above 0 that finds the row's
                                            // template in DOC_GENO_TEMPLATES leads to the check
                                            // below.
                                            if (iReturn > 0)
                                            {

                                                if (dsSQExisearch != null && dsSQExisearch.Tables.Count > 0 && dsSQExisearch.Tables[0].Rows.Count > 0)
                                                {
                                                    // Applies when a template was chosen on the form and
                                                    // the new genealogy differs from
                                                    // iSelectedGenealogyKey; that genealogy and template
                                                    // pair must exist in DOC_GENO_TEMPLATES.
                                                    if (iSelectedTemplateID > 0 && iSelectedGenealogyKey != iGenKey)
                                                    {
                                                        //search if same template exist as other template is available
                                                        strSQLQuery1[0] = "*,SELECT* FROM DOC_GENO_TEMPLATES WHERE GENO_KEY = " + iGenKey + " AND TEMPLATE_ID = " + iSelectedTemplateID;
                                                        iReturn = oTools.GetData(oTools.Native, strSQLQuery1, ref dsGetRevisonNos1, ref sErrorMsg);
                                                        // A successful query with zero rows means the
                                                        // selected template is not linked to the new
                                                        // genealogy, so the whole run stops; rows already
                                                        // processed keep their new values and AssignWorkflow
                                                        // is not run.
                                                        if (iReturn == 1 && dsGetRevisonNos1 != null && dsGetRevisonNos1.Tables.Count > 0 && dsGetRevisonNos1.Tables[0].Rows.Count == 0)
                                                        {
                                                            if (!blnEndSort)
                                                                gvDocuments.EndSort();
                                                            blnEndSort = true;
                                                            System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_17431"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                            return;

                                                        }

                                                    }
                                                }
                                            }

                                            #endregion

                                            // Every selected row gets the string from the first
                                            // genealogy row.
                                            dr["DOCUMENT_GENEALOGY"] = oDTGenealogy.Rows[0]["GENEALOGY_STRING"].ToString();
                                            dr["DOCUMENT_GENEALOGYID"] = iGenKey;
                                            dr["GENO_TYPE"] = iGenoType;

                                            // DOCUMENT_TYPE is a display label derived from the
                                            // correspondence flag.
                                            if (iGenoType == 1)
                                            {
                                                dr["DOCUMENT_TYPE"] = "Correspondence";
                                            }
                                            else
                                            {
                                                dr["DOCUMENT_TYPE"] = "Documents";
                                            }
                                            // Released genealogies bypass workflow: the team is
                                            // cleared and the row is marked neither workflow nor
                                            // guided.
                                            if (iIsRelease == 1)
                                            {
                                                dr["ADD_AS_RELEASED"] = iIsRelease;
                                                dr["WF_TEAM_NAME"] = string.Empty;
                                                dr["WF_TEAM_ID"] = 0;
                                                dr["IS_WORKFLOW"] = 0;
                                                dr["IS_GUIDED"] = 0;
                                            }
                                            else
                                            {
                                                dr["ADD_AS_RELEASED"] = iIsRelease;
                                                // A genealogy with its own team forces that team
                                                // onto the row and marks it guided.
                                                if (sTeamName != string.Empty && iWFId != 0)
                                                {
                                                    dr["WF_TEAM_NAME"] = sTeamName.ToString();
                                                    dr["WF_TEAM_ID"] = iWFId;
                                                    dr["IS_WORKFLOW"] = iGenoWorkFlow;
                                                    dr["IS_GUIDED"] = 1;
                                                }
                                                else
                                                {
                                                    // Without a genealogy team, non-corporate rows take
                                                    // the possibly empty values from Get_WF_Name;
                                                    // corporate rows take them only when they have no
                                                    // team yet, otherwise they keep their team and are
                                                    // marked workflow and guided.
                                                    if (blCorporate == false)
                                                    {
                                                        dr["WF_TEAM_NAME"] = sTeamName.ToString();
                                                        dr["WF_TEAM_ID"] = iWFId;
                                                        dr["IS_WORKFLOW"] = iGenoWorkFlow;
                                                        dr["IS_GUIDED"] = 0;
                                                    }
                                                    else if (dr["WF_TEAM_NAME"].ToString().Length == 0)
                                                    {
                                                        dr["WF_TEAM_NAME"] = sTeamName.ToString();
                                                        dr["WF_TEAM_ID"] = iWFId;
                                                        dr["IS_WORKFLOW"] = iGenoWorkFlow;
                                                        dr["IS_GUIDED"] = 0;
                                                    }
                                                    else { dr["IS_WORKFLOW"] = 1; dr["IS_GUIDED"] = 1; }
                                                }
                                            }

                                            string[] strSQLQueryRev = new string[1];
                                            DataSet oDsRevSeries = new DataSet();
                                            int iRevisionID = -1;
                                            //Get the RevisionId from PROJECT_ID


                                            if (dr["PROJECT_ID"].ToString().Length > 0 && !(dr["PROJECT_ID"].ToString() == "-2" || dr["PROJECT_ID"].ToString() == "0"))
                                            {
                                                int iProjectId = oTools.ConvertToInt(dr["PROJECT_ID"].ToString());
                                                string sErrorMessage = string.Empty;
                                                List<NucleusEnumerators.Document.DocumentRevisionSeriesDetails> lstRevSeries = null;
                                                lstRevSeries = new List<NucleusEnumerators.Document.DocumentRevisionSeriesDetails>();
                                                Nucleus_GateWay.cDocument cDOCClient = null;
                                                cDOCClient = new Nucleus_GateWay.cDocument(ref oTools);
                                                DataSet dsDocRevisions = new DataSet();

                                                // Requests only the internal revision series detail
                                                // for the project; REV_SERIES_ID of the first
                                                // returned row becomes iRevisionID.
                                                lstRevSeries.Add(NucleusEnumerators.Document.DocumentRevisionSeriesDetails.InternalRevNo);
                                                if (iProjectId > 0)
                                                {
                                                    if (cDOCClient.GetDocumentRevisionSeries(iProjectId, lstRevSeries, ref dsDocRevisions, ref sErrorMessage) == NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                                                    {
                                                        if (dsDocRevisions != null && dsDocRevisions.Tables.Count > 0 && dsDocRevisions.Tables[0].Rows.Count > 0)
                                                        {
                                                            // A failed lookup leaves iRevisionID at -1; an
                                                            // existing row with an unparsable id sets it to 0.
                                                            int.TryParse(dsDocRevisions.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iRevisionID);
                                                        }

                                                    }

                                                }
                                            }

                                            //Do not override the values for Revision Id, Revision No and Rev No, if the Genealogy is created from Task or NOT available in settings table.
                                            oDsRevSeries = null;
                                            strSQLQueryRev = null;

                                            // The genealogy series is applied when the row has no
                                            // revision or no project series is known; otherwise it
                                            // overrides only when iRevNoNotformTask is 1. Example:
                                            // REV_ID 5 with project series 7 keeps 5 unless that
                                            // flag is 1, while an empty REV_ID takes the genealogy
                                            // series.
                                            if (dr["REV_ID"].ToString() == string.Empty || dr["REV_ID"].ToString().Equals("0") || iRevisionID == 0 || iRevisionID == -1)
                                            {
                                                // Both the series id and the external revision
                                                // number must be known; INTERNAL_REV_NO may still be
                                                // -1 and is written as it stands.
                                                if (iRevId != 0 && sRevNo != string.Empty)
                                                {
                                                    dr["REV_ID"] = iRevId;
                                                    dr["REV_NO"] = sRevNo;
                                                    dr["REV_NO_ID"] = iRevNo;
                                                    dr["USER_REV_NO"] = sRevNo;
                                                    dr["USER_INT_REV_ID"] = iRevNo;
                                                }
                                            }
                                            else
                                            {
                                                if (iRevNoNotformTask == 1)
                                                {
                                                    if (iRevId != 0 && sRevNo != string.Empty)
                                                    {
                                                        dr["REV_ID"] = iRevId;
                                                        dr["REV_NO"] = sRevNo;
                                                        dr["REV_NO_ID"] = iRevNo;
                                                        dr["USER_REV_NO"] = sRevNo;
                                                        dr["USER_INT_REV_ID"] = iRevNo;
                                                    }
                                                }
                                            }

                                            // Correspondence carries no revision number, so the
                                            // displayed and user revision numbers are cleared
                                            // after any assignment above.
                                            if (iGenoType == 1)
                                            {
                                                dr["REV_NO"] = DBNull.Value;
                                                dr["USER_REV_NO"] = DBNull.Value;
                                            }

                                            // Rows keep their own sheet size when the genealogy
                                            // has none.
                                            if (sShtDesc != string.Empty && iShtSize != -1)
                                            {
                                                dr["SHEET_DESC"] = sShtDesc;
                                                dr["SHEETSIZE_ID"] = iShtSize;
                                            }
                                            if (iCorrespType == 1)
                                            {
                                                dr["CORRESPONDENCE_TYPE"] = "INCOMING";
                                            }
                                            else if (iCorrespType == 2)
                                            {
                                                dr["CORRESPONDENCE_TYPE"] = "OUTGOING";
                                            }
                                            // The origin type comes from the genealogy; a change
                                            // calls SetOrginName(true), and iDOcOriginType ends up
                                            // with the value of the last processed row.
                                            if (iGenKey > 0)
                                            {
                                                clsDocumentTools = new DocumentTools(ref oTools);
                                                clsDocumentTools.GetDocOriginType(iGenKey, ref iOriginType, ref sDocOriginTypeDescr);
                                                if (oTools.ConvertToInt(dr["DOC_ORIGIN_TYPE"].ToString()) != iOriginType)
                                                {
                                                    SetOrginName(true);
                                                }
                                                dr["DOC_ORIGIN_TYPE"] = iOriginType;
                                                dr["DOC_ORIGIN_TYPE_DESCR"] = sDocOriginTypeDescr;
                                                iDOcOriginType = iOriginType;

                                            }
                                            //Assign CanChangeDocNo and Document template id
                                            dr["CAN_CHANGE_NUM_LOGIC"] = iCanChangeNumLogic;
                                            dr["DOC_NUM_TMPL_ID"] = iDocNumTempId;
                                            // Marks the row unchanged so the copy imported below
                                            // carries no pending edits.
                                            dr.AcceptChanges();
                                            // The scratch table holds exactly this one row, so
                                            // SetDateForCorrespondance works on it alone.
                                            clsDatasetDocuments.Tables[0].Rows.Clear();
                                            clsDatasetDocuments.Tables[0].ImportRow(dr);
                                            // The dates are read back only if the scratch table
                                            // still holds a row after the call.
                                            clsDocumentTools.SetDateForCorrespondance(ref clsDatasetDocuments, true);
                                            if (clsDatasetDocuments != null && clsDatasetDocuments.Tables.Count > 0 && clsDatasetDocuments.Tables[0].Rows.Count > 0)
                                            {
                                                // ImportRow created a separate row, so the computed
                                                // expected revision and reply dates must be copied
                                                // back to the grid row.
                                                dr["EXPECTED_REV_DATE"] = clsDatasetDocuments.Tables[0].Rows[0]["EXPECTED_REV_DATE"];
                                                dr["EXPECTED_REPLY_DATE"] = clsDatasetDocuments.Tables[0].Rows[0]["EXPECTED_REPLY_DATE"];
                                                dr.AcceptChanges();
                                            }

                                            //CR #2015 - System should inherit the correct PF rules for the Genealogy selected by the user if user has chosen a different Genealogy manually in the Bulk Document Handling Screen
                                            if (bInherit_PFRules_OnGenoChange == true)
                                            {
                                                //Inherit and Get the PF Rules according to Genealogy
                                                InheritPFDocProps(ref dr);
                                                // Accepted like the other edits so the row carries
                                                // no pending changes.
                                                dr.AcceptChanges();
                                            }
                                        }
                                    }
                                }
                                // Runs once after all rows are updated and whenever rows were
                                // selected, even when no genealogy was chosen.
                                AssignWorkflow(ref oDsGrid);
                                // Commits every edit in oDsGrid, including any made by
                                // AssignWorkflow.
                                oDsGrid.AcceptChanges();
                            }
                        }
                        else if (gvDocuments.SelectedRowsCount == 0)
                        {
                            // With no selection the user is only informed; no genealogy is
                            // applied, but FillTaskCustomProperty and rebinding still follow.
                            System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_2793"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            // Reached only when the selected-row count is neither positive nor
                            // zero.
                            System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_4318"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                        // Rebinding to the Documents DefaultView refreshes the grid after the
                        // edits.
                        FillTaskCustomProperty();
                        grdDocuments.DataSource = oDsGrid.Tables["Documents"].DefaultView;
                    }
                    else
                    {
                        // iGenKey is still 0 here, so Get_Genealogy receives no starting key; a -1
                        // result is thrown to the outer catch.
                        if (search.Get_Genealogy(Enumerators.Objects.Document, ref iGenKey, ref oDTGenealogy, ref sErrorMsg, false) == -1)
                            throw new Exception(sErrorMsg);

                        if (iGenKey > 0)
                        {
                            if (oDTGenealogy.Rows.Count > 0)
                            {
                                // Check for geno security
                                sErrorMsg = string.Empty;
                                WSecurity.CSecurity clsSecurity = new WSecurity.CSecurity(ref oTools);
                                blnGenoSecurity = clsSecurity.SM_CheckGenealogySecurity(NucleusEnumerators.Nucleus_Objects.GenerationCode, iGenKey, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.RW, ref sErrorMsg);
                                if (!blnGenoSecurity)
                                {
                                    if (!blnEndSort)
                                        gvDocuments.EndSort();
                                    blnEndSort = true;
                                    System.Windows.Forms.MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                // Only SaveAsIntray is checked in this path, and unlike the
                                // document path a non-correspondence genealogy is refused
                                // regardless of iCorrespondenceOlny.
                                if (eCallFrom == CEnum.MultipleDocumentAccessMode.SaveAsIntray)
                                {
                                    strSQLQuery[0] = "*,SELECT GENO_CORRES FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iGenKey.ToString();
                                    if (oTools.GetData(oTools.Native, strSQLQuery, ref dsGetRevisonNos, ref sErrorMsg) != -1)
                                    {
                                        if (dsGetRevisonNos != null && dsGetRevisonNos.Tables.Count > 0 && dsGetRevisonNos.Tables[0].Rows.Count > 0)
                                        {
                                            if (dsGetRevisonNos.Tables[0].Rows[0]["GENO_CORRES"].ToString() == string.Empty || Convert.ToInt32(dsGetRevisonNos.Tables[0].Rows[0]["GENO_CORRES"].ToString()) == 0)
                                            {
                                                blnCorrespondenceOlny = true;
                                            }

                                        }
                                        else
                                        {
                                            blnCorrespondenceOlny = true;
                                        }
                                    }

                                    if (blnCorrespondenceOlny == true)
                                    {
                                        if (!blnEndSort)
                                            gvDocuments.EndSort();
                                        blnEndSort = true;
                                        System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_2242"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        return;
                                    }
                                }



                                ods = new DataSet();
                                // Narrower than the document-path query: internal revision number
                                // and correspondence type are not read, so uploaded rows keep
                                // their own.
                                strSQLQuery[0] = "*,SELECT " +
                                                 " SHT_SIZE,SHT_DESC,REV_SERIES_DTL_MSTR.REV_SERIES_ID,REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO, WF_TEAM_MST.WF_TEAM_NAME, DP_LEVEL_DOC.GENO_KEY,  " +
                                                 " DP_LEVEL_DOC.WORK_FLOW_TEAM_ID,DP_LEVEL_DOC.GENO_CORRES  FROM     " +
                                                 " DP_LEVEL_DOC LEFT OUTER JOIN " +
                                                 " WF_TEAM_MST ON DP_LEVEL_DOC.WORK_FLOW_TEAM_ID = WF_TEAM_MST.WF_TEAM_ID LEFT OUTER JOIN " +
                                                 " REV_SERIES_DTL_MSTR ON DP_LEVEL_DOC.REVISION_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID " +
                                                 " LEFT OUTER JOIN DOC_SIZE_MSTR ON DOC_SIZE_MSTR.SHT_SIZE = DP_LEVEL_DOC.SHEET_SIZE_ID " +
                                                 " WHERE DP_LEVEL_DOC.GENO_KEY = " + iGenKey.ToString();
                                iReturn = oTools.GetData(oTools.Native, strSQLQuery, ref ods, ref sErrorMsg);
                                if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                                {
                                    if (ods.Tables[0].Rows[0]["GENO_CORRES"].ToString() != string.Empty && Convert.ToInt32(ods.Tables[0].Rows[0]["GENO_CORRES"].ToString()) == 1)
                                    {
                                        iGenoType = 1;
                                    }
                                    if (ods.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() != string.Empty)
                                    {
                                        iRevId = System.Convert.ToInt32(ods.Tables[0].Rows[0]["REV_SERIES_ID"].ToString());
                                    }
                                    if (ods.Tables[0].Rows[0]["SHT_SIZE"].ToString() != string.Empty)
                                    {
                                        if (ods.Tables[0].Rows[0]["SHT_DESC"].ToString() != string.Empty)
                                        {
                                            sShtDesc = ods.Tables[0].Rows[0]["SHT_DESC"].ToString();
                                            iShtSize = Convert.ToInt32(ods.Tables[0].Rows[0]["SHT_SIZE"].ToString());
                                        }
                                    }

                                }
                                // When the top-level task view has focus, the documents of the
                                // first selected task are gathered by TASK_ID from oDsGrid;
                                // otherwise the selected rows of the focused detail view are used.
                                if (grdTask.FocusedView.Name == "gvTask")
                                {
                                    view = (GridView)grdTask.FocusedView;
                                    // Only the first selected task is used; its TASK_ID must be
                                    // numeric or Convert.ToInt32 throws.
                                    oRowNew = view.GetDataRow(view.GetSelectedRows()[0]);
                                    if (oRowNew != null)
                                    {

                                        // TASK_ID goes into the Select filter as a number, so only
                                        // documents of that task match.
                                        DataRow[] drNewDataRow = oDsGrid.Tables["Documents"].Select("TASK_ID=" + Convert.ToInt32(oRowNew["TASK_ID"].ToString()));

                                        if (drNewDataRow.Length > 0)
                                        {
                                            // Clone copies the schema only and the matching rows
                                            // are imported as copies, so edits below reach oDsGrid
                                            // only through the Merge further down.
                                            oDTTemp = oDsGrid.Tables["Documents"].Clone();
                                            oDTTemp.Rows.Clear();
                                            foreach (DataRow row in drNewDataRow)
                                            {
                                                oDTTemp.ImportRow(row);
                                            }
                                        }
                                        // If no document matched the task, oDTTemp stays empty and
                                        // nothing is updated.
                                        oDTTemp.AcceptChanges();
                                    }
                                }
                                else
                                {
                                    rows = (grdTask.FocusedView as ColumnView).GetSelectedRows();
                                    if (rows == null)
                                        throw new Exception(MsgManager.GetMessage("M_17282"));
                                    if (rows.Length > 0)
                                    {
                                        // ToTable supplies the detail view's column layout; its
                                        // rows are cleared and replaced by copies of the selected
                                        // rows.
                                        oDTTemp = ((DataView)grdTask.FocusedView.DataSource).ToTable();
                                        oDTTemp.Rows.Clear();
                                        for (int i = 0; i < rows.Length; i++)
                                        {
                                            oDTTemp.ImportRow(((GridView)grdTask.FocusedView).GetDataRow(rows[i]));
                                        }
                                    }
                                }
                                // Read after the rows are gathered; the same team values apply to
                                // all of them.
                                Get_WF_Name(iGenKey, ref sTeamName, ref iWFId, ref iIsRelease, ref iGenoWorkFlow);
                                // Nothing is updated when no rows were gathered, but the merge and
                                // accept below still run.
                                if (oDTTemp.Rows.Count > 0)
                                {
                                    clsDatasetDocuments = new DataSet();
                                    clsDatasetDocuments.Merge(oDsGrid.Tables["Documents"]);
                                    clsDatasetDocuments.Tables[0].Rows.Clear();
                                    clsDocumentTools = new DocumentTools(ref oTools);
                                    foreach (DataRow dr in oDTTemp.Rows)
                                    {
                                        // oRow tracks the current row, as in the document path.
                                        oRow = dr;
                                        // Only rows related as "Refer" or still without a
                                        // genealogy receive the new one; other rows are merged
                                        // back unchanged.
                                        if (dr["RELATION"].ToString() == "Refer" || dr["DOCUMENT_GENEALOGY"].ToString() == string.Empty)
                                        {
                                            dr["DOCUMENT_GENEALOGY"] = oDTGenealogy.Rows[0]["GENEALOGY_STRING"].ToString();
                                            dr["DOCUMENT_GENEALOGYID"] = iGenKey;
                                            dr["GENO_TYPE"] = iGenoType;
                                            if (iGenoType == 1)
                                                dr["DOCUMENT_TYPE"] = "Correspondence";
                                            else dr["DOCUMENT_TYPE"] = "Documents";
                                            // Only the revision series id is set here; revision
                                            // numbers stay as uploaded.
                                            if (iRevId != 0)
                                            {
                                                dr["REV_ID"] = iRevId;
                                            }
                                            // A released genealogy only sets ADD_AS_RELEASED here
                                            // and leaves the workflow columns untouched, unlike
                                            // the document path.
                                            if (iIsRelease == 1)
                                            {
                                                dr["ADD_AS_RELEASED"] = iIsRelease;
                                            }
                                            else
                                            {
                                                // Non-corporate rows take the genealogy team when it
                                                // has one, otherwise only the workflow flag;
                                                // corporate rows follow the same keep-or-fill rule
                                                // as the document path.
                                                if (!blCorporate)
                                                {
                                                    if (sTeamName != string.Empty && iWFId != 0)
                                                    {
                                                        dr["WF_TEAM_NAME"] = sTeamName.ToString();
                                                        dr["WF_TEAM_ID"] = iWFId;
                                                        dr["IS_WORKFLOW"] = iGenoWorkFlow;
                                                        dr["IS_GUIDED"] = 1;
                                                    }
                                                    else dr["IS_WORKFLOW"] = iGenoWorkFlow;
                                                }
                                                else if (dr["WF_TEAM_NAME"].ToString().Length == 0)
                                                {
                                                    dr["WF_TEAM_NAME"] = sTeamName.ToString();
                                                    dr["WF_TEAM_ID"] = iWFId;
                                                    dr["IS_WORKFLOW"] = iGenoWorkFlow;
                                                    dr["IS_GUIDED"] = 0;
                                                }
                                                else { dr["IS_WORKFLOW"] = 1; dr["IS_GUIDED"] = 1; }

                                            }

                                            // Sheet values are written only when the genealogy
                                            // supplied both id and description.
                                            if (sShtDesc.Length > 0 && iShtSize != -1)
                                            {
                                                dr["SHEET_DESC"] = sShtDesc;
                                                dr["SHEETSIZE_ID"] = iShtSize;
                                            }
                                            // Accepted before the single-row copy to the scratch
                                            // table, as in the document path.
                                            dr.AcceptChanges();
                                            clsDatasetDocuments.Tables[0].Rows.Clear();
                                            clsDatasetDocuments.Tables[0].ImportRow(dr);
                                            // Expected dates are recomputed on the scratch copy
                                            // and written back; here this happens before the
                                            // origin type is updated.
                                            clsDocumentTools.SetDateForCorrespondance(ref clsDatasetDocuments, true);
                                            if (clsDatasetDocuments != null && clsDatasetDocuments.Tables.Count > 0 && clsDatasetDocuments.Tables[0].Rows.Count > 0)
                                            {
                                                dr["EXPECTED_REV_DATE"] = clsDatasetDocuments.Tables[0].Rows[0]["EXPECTED_REV_DATE"];
                                                dr["EXPECTED_REPLY_DATE"] = clsDatasetDocuments.Tables[0].Rows[0]["EXPECTED_REPLY_DATE"];
                                                dr.AcceptChanges();
                                            }
                                            if (iGenKey > 0)
                                            {
                                                clsDocumentTools = new DocumentTools(ref oTools);
                                                clsDocumentTools.GetDocOriginType(iGenKey, ref iOriginType, ref sDocOriginTypeDescr);
                                                // A changed origin type also clears the row's origin
                                                // and origin name, which the document path leaves in
                                                // place.
                                                if (oTools.ConvertToInt(dr["DOC_ORIGIN_TYPE"].ToString()) != iOriginType)
                                                {
                                                    SetOrginName(true);
                                                    dr["DOC_ORIGIN"] = string.Empty;
                                                    dr["DOC_ORIGIN_NAME"] = string.Empty;
                                                }
                                                dr["DOC_ORIGIN_TYPE"] = iOriginType;
                                                dr["DOC_ORIGIN_TYPE_DESCR"] = sDocOriginTypeDescr;
                                            }
                                        }
                                    }
                                }
                                // Accepted even when nothing was edited, so the merge sees no
                                // pending changes.
                                oDTTemp.AcceptChanges();
                                try
                                {
                                    // Folds the edited copies back into oDsGrid; a failing merge
                                    // is only logged, so the remaining steps still run.
                                    oDsGrid.Merge(oDTTemp);
                                }
                                catch (Exception ex)
                                {
                                    try
                                    {
                                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                                    }
                                    catch { }
                                }

                                // Commits the merged changes so they do not show as pending edits.
                                oDsGrid.AcceptChanges();
                            }
                        }
                    }
                    // Runs for either path once a genealogy key was returned.
                    if (iGenKey != 0)
                    {
                        int iGridRowCount = 0;
                        int iGridDocCount = 0;


                        // DataSet table lookup falls back to a case-insensitive match, so
                        // "DOCUMENTS" finds the Documents table.
                        iGridDocCount = oDsGrid.Tables["DOCUMENTS"].Rows.Count;
                        iGridRowCount = iGridDocCount;

                        try
                        {
                            // When tasks exist, iGridRowCount becomes the number of distinct
                            // TASK_IDs; a null or non-int TASK_ID makes Field<int> throw, which is
                            // logged and leaves both counts equal. Example: three documents on
                            // tasks 10, 10 and 11 give 3 documents but 2 tasks.
                            if (oDsGrid.Tables.Contains("Tasks") && oDsGrid.Tables["DOCUMENTS"].Columns.Contains("TASK_ID"))
                                iGridRowCount = Convert.ToInt32(oDsGrid.Tables["DOCUMENTS"].AsEnumerable().Select(row => row.Field<int>("TASK_ID")).Distinct().Count().ToString());
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                            }
                            catch { }
                        }

                        // Views are rebuilt only when each document has its own task, or there is
                        // no task table, and no document still lacks a genealogy.
                        if (iGridDocCount == iGridRowCount)
                        {
                            DataRow[] rowsDocNull = oDsGrid.Tables["DOCUMENTS"].Select("DOCUMENT_GENEALOGY IS NULL OR DOCUMENT_GENEALOGY = '' OR DOCUMENT_GENEALOGYID = 0");
                            // Any row with a null, empty or zero genealogy blocks ViewCreation.
                            if (rowsDocNull.Length == 0)
                            {
                                ViewCreation();
                            }
                        }
                    }

                    if (iGenKey > 0)
                    {
                        if (oDTGenealogy.Rows.Count > 0)
                        {
                            // Pushes the chosen genealogy string into an open in-place editor so
                            // it does not keep showing the old text.
                            GridView gv = (GridView)grdDocuments.FocusedView;
                            if (gv != null)
                                if (gv.ActiveEditor != null)
                                    gv.ActiveEditor.Text = oDTGenealogy.Rows[0]["GENEALOGY_STRING"].ToString().Trim();

                        }
                    }

                    if (iGenKey != 0)
                    {
                        // Any return other than 1 is treated as failure and reported through the
                        // catch below.
                        iReturn = PrepareCustomCharacteristics(ref sErrorMsg);
                        if (iReturn != 1)
                            throw new Exception(sErrorMsg);
                    }
                }
                catch (Exception ex)
                {
                    // Logging failures are swallowed so the user still gets the generic message;
                    // nothing is rethrown.
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                    }
                    catch { }
                    System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_4318"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            finally
            {
                oDTGenealogy = null;
                rows = null;
                search = null;
                rows = null;
                clsDatasetDocuments = null;
                // Resumes sorting only if no early return already did, keeping BeginSort and
                // EndSort paired.
                if (!blnEndSort)
                    gvDocuments.EndSort();
                // Reset so the per-row inheritance flag never carries over into a later call.
                bInherit_PFRules_OnGenoChange = false;
                clsDocumentTools = null;
            }

        }
    }
}
