/*
 * Reads and enforces workflow-linked custom properties for documents in the workspace grid, and
 * handles several menu actions: mailing, sending to a personal folder, and opening a document's
 * project. ShowCustomProps and ValidateCustomProperties follow the same lookup chain. A workflow
 * run gives the workflow team and workflow ids, the document's DOC_INFO row gives its GENO_KEY and
 * revision, and together these pick the custom fields set up for the current stage through two
 * queries, one keyed on team and one on workflow. ShowCustomProps passes those fields to
 * CustomProperties.Custom for display, while ValidateCustomProperties checks that each mandatory
 * field has a stored value. Database access goes through oTools.GetData, where a result of 1 means
 * success and error text comes back through a ref string. The project navigation path checks read
 * security before GetProjects opens one project or lets the user pick among several.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Shared;
using System.Data;
using System.IO.Compression;
using System.Xml.Serialization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;


namespace Document
{
    public partial class frmDocumentWorkspace : Form, IDocumentWorkspace
    {
        #region Menu Events

        #region Show Custom Props

        /// <summary>
        /// Shows the workflow custom properties of the selected document
        /// </summary>
        /// <param name="oCurRow"></param>    
        private void ShowCustomProps(DataRow[] oCurRow)
        {
            // Each id starts at -1 so that a missing run, workflow row or document row still
            // leaves a number to format into the SQL text below. iObjectType is fixed to DOCUMENT
            // later. irecords and iflag are passed unchanged to ShowCustomCharValues.
            int iResult = -1;
            int iRunId = -1;
            int iWfId = -1;
            int iWfTeamId = -1;
            int iStageId = -1;
            int iDocId = -1;
            int iObjectType = 0;
            int iGenoKey = -1;
            int iOrderId = 0;
            int iIntRevNo = 0;
            int irecords = 1;
            int iflag = 1;
            string[] slcols = null;
            string sErr = string.Empty;
            DataSet odsWfDetails = new DataSet();
            DataSet odsFields = new DataSet();
            DataSet odsDocInfo = new DataSet();
            DataSet odsCtn = new DataSet();
            string sMessageContent = string.Empty;
            DataSet odsselected = new DataSet();
            try
            {
                // Merging puts the selected rows into a DataSet of its own, so they can be read by
                // column name through Tables[0]. Only the first row is read, so with several
                // documents selected only the first is shown. Any failure here ends in the catch's
                // warning box.
                odsselected.Merge(oCurRow);
                odsselected.AcceptChanges();

                // RUN_ID is optional. When it is empty or not a number, TryParse leaves 0, the
                // workflow lookup is skipped, and iWfId and iWfTeamId stay -1 in the field
                // queries.
                int.TryParse(odsselected.Tables[0].Rows[0]["RUN_ID"].ToString(), out iRunId);

                if (iRunId > 0)
                {
                    slcols = new string[1];
                    // The run's workflow team comes from WF_RUN, and the workflow id comes from
                    // the team master row joined to it.
                    slcols[0] = "*,SELECT WR.WF_TEAM_ID,WTM.WF_ID FROM WF_RUN WR JOIN WF_TEAM_MST WTM ON WR.WF_TEAM_ID = WTM.WF_TEAM_ID WHERE WR.RUN_ID = " + iRunId.ToString() + "";

                    iResult = oTools.GetData(oTools.Native, slcols, ref odsWfDetails, ref sErr);

                    // A GetData result other than 1 becomes an exception carrying sErr, so the
                    // catch below shows the database error and no later query runs.
                    if (iResult != 1) throw new Exception(sErr);

                    if (odsWfDetails != null && odsWfDetails.Tables.Count > 0 && odsWfDetails.Tables[0].Rows.Count > 0)
                    {
                        // Each id is parsed only when its column is non-empty. A DBNull value
                        // converts to an empty string and keeps the -1 default, while non-numeric
                        // text makes TryParse set 0.
                        if (odsWfDetails.Tables[0].Rows[0]["WF_ID"].ToString() != string.Empty)
                        {

                            int.TryParse(odsWfDetails.Tables[0].Rows[0]["WF_ID"].ToString(), out iWfId);
                        }
                        if (odsWfDetails.Tables[0].Rows[0]["WF_TEAM_ID"].ToString() != string.Empty)
                        {

                            int.TryParse(odsWfDetails.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWfTeamId);
                        }
                    }
                }
                // The document id comes from the grid row's OBJECT_ID. If that column is empty,
                // the DOC_INFO query below runs with IDOC_ID = -1.
                if (odsselected.Tables[0].Rows[0]["OBJECT_ID"].ToString() != string.Empty)
                {
                    int.TryParse(odsselected.Tables[0].Rows[0]["OBJECT_ID"].ToString(), out iDocId);
                }

                slcols = new string[1];
                // DOC_INFO supplies three values. GENO_KEY is used as OBJ_TYPE_ID in the field
                // queries, INT_REV_NO is the revision passed to ShowCustomCharValues, and ORDER_ID
                // is handed to the Custom object as iOrderID.
                slcols[0] = "*,SELECT GENO_KEY,INT_REV_NO,ORDER_ID FROM DOC_INFO WHERE IDOC_ID = " + iDocId.ToString() + "";
                iObjectType = (int)Shared.NucleusEnumerators.CustomObjectTypes.DOCUMENT;

                iResult = oTools.GetData(oTools.Native, slcols, ref odsDocInfo, ref sErr);
                if (iResult != 1) throw new Exception(sErr);

                if (odsDocInfo != null && odsDocInfo.Tables.Count > 0 && odsDocInfo.Tables[0].Rows.Count > 0)
                {
                    // Revision and order id are read only when GENO_KEY is present. A row with an
                    // empty GENO_KEY leaves iGenoKey at -1, iIntRevNo at 0 and iOrderId at 0.
                    if (odsDocInfo.Tables[0].Rows[0]["GENO_KEY"].ToString() != string.Empty)
                    {
                        int.TryParse(odsDocInfo.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGenoKey);
                        int.TryParse(odsDocInfo.Tables[0].Rows[0]["INT_REV_NO"].ToString(), out iIntRevNo);
                        int.TryParse(odsDocInfo.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderId);
                    }
                }

                // The stage comes from the selected grid row, not from the run. It filters both
                // the workflow's stage detail and the link's source stage.
                if (odsselected.Tables[0].Rows[0]["STAGE_ID"].ToString() != string.Empty)
                {
                    int.TryParse(odsselected.Tables[0].Rows[0]["STAGE_ID"].ToString(), out iStageId);
                }

                slcols = new string[2];

                // The first query finds fields linked to this workflow team at the current stage,
                // taking FIELD_NAME from the object-type link table and keeping only links whose
                // DESTINATION_STAGE_ID is -1. For example, with GENO_KEY 12, stage 5 and team 7
                // the filter reads OBJ_TYPE_ID = 12, STAGE_ID = 5, SOURCE_STAGE_ID = 5 and
                // WF_TEAM_ID = 7.
                slcols[0] = String.Format(@"*,
                                        SELECT CWL.CHAR_ID,COT.FIELD_NAME,CWL.IS_MANDATORY 
                                        FROM CUSTOM_OBJ_TYPE_CLASS_LINK CTCL 
	                        INNER JOIN	CUSTOM_CLASS_WORKFLOW_LINK CWL ON CWL.O_C_LINK_ID = CTCL.O_C_LINK_ID
	                        INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CWL.CHAR_ID = CCM.CHAR_ID
                            INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND OBJECT_TYPE = CTCL.FIELD_OBJECT_TYPE
	                        INNER JOIN  WF_TEAM_MST WTM ON WTM.WF_TEAM_ID = CWL.WF_TEAM_ID
	                        INNER JOIN  WF_STAGE_DET WSD ON WSD.WF_ID = WTM.WF_ID 
				                        WHERE CTCL.OBJ_TYPE_ID = {0} AND WSD.STAGE_ID = {1}  AND CWL.SOURCE_STAGE_ID = {1}
                                        AND CWL.WF_TEAM_ID = {2} AND CWL.DESTINATION_STAGE_ID=-1 ", iGenoKey, iStageId, iWfTeamId);

                // The second query finds fields linked at workflow level by WF_ID instead of team,
                // and takes FIELD_NAME from CUSTOM_CHAR_MSTR. Both queries go in one GetData call,
                // and their rows are read as Tables[0] and Tables[1] respectively.
                slcols[1] = String.Format(@"*,SELECT CWL.CHAR_ID,CCM.FIELD_NAME,CWL.IS_MANDATORY
				                        FROM CUSTOM_OBJ_TYPE_CLASS_LINK CTCL 
	                        INNER JOIN	CUSTOM_CLASS_WORKFLOW_LINK CWL ON CWL.O_C_LINK_ID = CTCL.O_C_LINK_ID
	                        INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CWL.CHAR_ID = CCM.CHAR_ID	
	                        INNER JOIN  WF_STAGE_DET WSD ON WSD.WF_ID = CWL.WF_ID
				                        WHERE CTCL.OBJ_TYPE_ID = {0} AND WSD.STAGE_ID = {1} AND CWL.SOURCE_STAGE_ID = {1}
                                        AND CWL.WF_ID = {2} AND CWL.DESTINATION_STAGE_ID=-1 ", iGenoKey, iStageId, iWfId);

                iResult = oTools.GetData(oTools.Native, slcols, ref odsFields, ref sErr);

                if (iResult != 1) throw new System.Exception(sErr);

                // The property window opens only when at least one of the two queries returned a
                // field. With none set up for this stage, the method ends without any message.
                if (odsFields != null && odsFields.Tables.Count > 0 && (odsFields.Tables[0].Rows.Count > 0 || odsFields.Tables[1].Rows.Count > 0))
                {

                    if (iResult == 1)
                    {
                        // The Custom object is put in workflow mode and given the field DataSet,
                        // so ShowCustomCharValues works with these stage fields. Both flags are
                        // cleared again after a successful call.
                        CustomProperties.Custom oCtn = new CustomProperties.Custom(ref oTools);
                        oCtn.IsForWorkflow = true;
                        oCtn.odsWf = new DataSet();
                        oCtn.odsWf = odsFields;
                        oCtn.iOrderID = iOrderId;

                        // The arguments carry the object-type key, document id, DOCUMENT type and
                        // revision. odsCtn and sMessageContent come back by reference, and
                        // sMessageContent holds the text appended to the M_656 warning on failure.
                        iResult = oCtn.ShowCustomCharValues(iGenoKey, iDocId, iObjectType, iIntRevNo,
                           ref odsCtn, iflag, irecords, true, ref sMessageContent, false, false);
                        if (iResult != 1)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_656") + sMessageContent,
                                oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // On failure the warning is shown and the method ends before
                            // IsForWorkflow and odsWf are cleared.
                            return;
                        }

                        oCtn.IsForWorkflow = false;
                        oCtn.odsWf = null;
                    }
                }
            }

            catch (System.Exception Ex)
            {
                // Every failure, including GetData errors rethrown above, ends as a warning box
                // with the exception text. Nothing is reported back to the caller.
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// To validate custom properties for a particular run
        /// </summary>
        /// <param name="iRunid"></param>
        /// <param name="iStage_id"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private int ValidateCustomProperties(int iRunid, int iStage_id, ref string sErr)
        {
            // Returns 1 when each mandatory workflow field for the run's document at iStage_id has
            // a value, and -1 otherwise. On -1, sErr holds either the M_5888 message or the
            // database error text. Unlike ShowCustomProps, the document id here comes from the
            // WF_RUN row itself.
            int iResult = -1;
            int iWfId = -1;
            int iWfTeamId = -1;
            int iIntRevNo = 0;
            int iObjectId = -1;
            int iOrderId = -1;
            int iObjectType = -1;
            bool bError = false;
            DataSet odsFields = new DataSet();
            DataSet odsselected = new DataSet();
            DataSet odswf = new DataSet();

            DataSet diswf = new DataSet();
            string[] slcols = null;
            string sFieldName = "";
            string sMessageContent = string.Empty;
            try
            {
                if (iRunid > 0)
                {
                    slcols = new string[1];
                    // This run query also returns OBJECT_TYPE and OBJECT_ID. The OBJECT_ID read
                    // below names the document whose stored values are checked.
                    slcols[0] = String.Format(
                        @"*,
                                               SELECT WR.WF_TEAM_ID,WTM.WF_ID,WR.OBJECT_TYPE,WR.OBJECT_ID FROM WF_RUN WR 
                                    INNER JOIN WF_TEAM_MST WTM ON WR.WF_TEAM_ID = WTM.WF_TEAM_ID 
                                               WHERE WR.RUN_ID = {0} ", iRunid);

                    iResult = oTools.GetData(oTools.Native, slcols, ref diswf, ref sMessageContent);

                    // Query errors come back in sMessageContent. Throwing here lets the catch copy
                    // that text into sErr and return -1.
                    if (iResult != 1) throw new Exception(sMessageContent);

                    if (diswf != null && diswf.Tables.Count > 0 && diswf.Tables[0].Rows.Count > 0)
                    {
                        if (diswf.Tables[0].Rows[0]["WF_ID"].ToString() != string.Empty)
                        {

                            int.TryParse(diswf.Tables[0].Rows[0]["WF_ID"].ToString(), out iWfId);
                        }
                        if (diswf.Tables[0].Rows[0]["WF_TEAM_ID"].ToString() != string.Empty)
                        {

                            int.TryParse(diswf.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWfTeamId);
                        }
                    }
                }
                // The run's OBJECT_ID is taken only when non-empty; otherwise iObjectId stays -1.
                if (diswf.Tables[0].Rows[0]["OBJECT_ID"].ToString() != string.Empty)
                {
                    int.TryParse(diswf.Tables[0].Rows[0]["OBJECT_ID"].ToString(), out iObjectId);
                }

                slcols = new string[1];
                // Only GENO_KEY and INT_REV_NO are read here. GENO_KEY goes into iOrderId, and the
                // two field queries use that variable as OBJ_TYPE_ID.
                slcols[0] = "*,SELECT GENO_KEY,INT_REV_NO FROM DOC_INFO WHERE IDOC_ID = " + iObjectId.ToString() + "";
                iObjectType = (int)Shared.NucleusEnumerators.CustomObjectTypes.DOCUMENT;
                // iIntRevNo is set to 0 so that a missing DOC_INFO row makes the check use
                // revision 0 of the values table.
                iIntRevNo = 0;

                iResult = oTools.GetData(oTools.Native, slcols, ref odswf, ref sMessageContent);
                if (iResult != 1) throw new Exception(sMessageContent);

                if (odswf != null && odswf.Tables.Count > 0 && odswf.Tables[0].Rows.Count > 0)
                {
                    // The revision is read only when GENO_KEY is non-empty; otherwise iOrderId
                    // stays -1 and iIntRevNo stays 0.
                    if (odswf.Tables[0].Rows[0]["GENO_KEY"].ToString() != string.Empty)
                    {
                        int.TryParse(odswf.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iOrderId);
                        int.TryParse(odswf.Tables[0].Rows[0]["INT_REV_NO"].ToString(), out iIntRevNo);
                    }
                }

                slcols = new string[2];
                // The team-level and workflow-level field queries match those in ShowCustomProps,
                // but both take FIELD_NAME from CUSTOM_OBJECT_TYPE_CHAR_LINK and also return
                // CLASS_ID. FIELD_NAME is later used as a column index into the details row, so it
                // has to name a column of that table.
                slcols[0] = String.Format(
                    @"*,
                                        SELECT CWL.CHAR_ID,COT.FIELD_NAME,CWL.IS_MANDATORY,CWL.CLASS_ID 
                                        FROM CUSTOM_OBJ_TYPE_CLASS_LINK CTCL 
	                        INNER JOIN	CUSTOM_CLASS_WORKFLOW_LINK CWL ON CWL.O_C_LINK_ID = CTCL.O_C_LINK_ID
	                        INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CWL.CHAR_ID = CCM.CHAR_ID
                            INNER JOIN  CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND OBJECT_TYPE = CTCL.FIELD_OBJECT_TYPE
	                        INNER JOIN  WF_TEAM_MST WTM ON WTM.WF_TEAM_ID = CWL.WF_TEAM_ID
	                        INNER JOIN  WF_STAGE_DET WSD ON WSD.WF_ID = WTM.WF_ID 
				                        WHERE CTCL.OBJ_TYPE_ID = {0} AND WSD.STAGE_ID = {1}   AND CWL.SOURCE_STAGE_ID = {1}
                                        AND CWL.WF_TEAM_ID = {2} AND CWL.DESTINATION_STAGE_ID=-1", iOrderId, iStage_id, iWfTeamId);

                slcols[1] = String.Format(
                    @"*,SELECT CWL.CHAR_ID,COT.FIELD_NAME,CWL.IS_MANDATORY,CWL.CLASS_ID 
				                        FROM CUSTOM_OBJ_TYPE_CLASS_LINK CTCL 
	                        INNER JOIN	CUSTOM_CLASS_WORKFLOW_LINK CWL ON CWL.O_C_LINK_ID = CTCL.O_C_LINK_ID
	                        INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CWL.CHAR_ID = CCM.CHAR_ID	
                            INNER JOIN  CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND OBJECT_TYPE = CTCL.FIELD_OBJECT_TYPE
	                        INNER JOIN  WF_STAGE_DET WSD ON WSD.WF_ID = CWL.WF_ID
				                        WHERE CTCL.OBJ_TYPE_ID = {0} AND WSD.STAGE_ID = {1}  AND CWL.SOURCE_STAGE_ID = {1}
                                        AND CWL.WF_ID = {2} AND CWL.DESTINATION_STAGE_ID=-1", iOrderId, iStage_id, iWfId);

                iResult = oTools.GetData(oTools.Native, slcols, ref odsFields, ref sMessageContent);

                if (iResult != 1) throw new System.Exception(sMessageContent);

                // If neither result has a field linked at this stage, no check runs and the method
                // returns 1.
                if (odsFields != null && odsFields.Tables.Count > 0 && (odsFields.Tables[0].Rows.Count > 0 || odsFields.Tables[1].Rows.Count > 0))
                {
                    //Do Validations here
                    sMessageContent = "";

                    slcols = new string[1];

                    // iObjectType was set to DOCUMENT above, so this switch picks
                    // CUSTOM_DOC_CHAR_DETAILS. Each case maps one custom object type to its
                    // details table, filtered by object id, type and revision.
                    switch (iObjectType)
                    {
                        case (int)Shared.NucleusEnumerators.CustomObjectTypes.DOCUMENT:
                            slcols[0] = "*, SELECT * FROM CUSTOM_DOC_CHAR_DETAILS WHERE OBJECT_ID= " + iObjectId.ToString() +
                                " AND OBJECT_TYPE = " + iObjectType.ToString() + " AND OBJECT_REV_NO = " + iIntRevNo.ToString();
                            break;
                        case (int)Shared.NucleusEnumerators.CustomObjectTypes.TASK:
                            slcols[0] = "*, SELECT * FROM CUSTOM_TASK_CHAR_DETAILS WHERE OBJECT_ID= " + iObjectId.ToString() +
                                " AND OBJECT_TYPE = " + iObjectType.ToString() + " AND OBJECT_REV_NO = " + iIntRevNo.ToString();
                            break;
                        case (int)Shared.NucleusEnumerators.CustomObjectTypes.PART:
                            slcols[0] = "*, SELECT * FROM CUSTOM_PART_CHAR_DETAILS WHERE OBJECT_ID= " + iObjectId.ToString() +
                                " AND OBJECT_TYPE = " + iObjectType.ToString() + " AND OBJECT_REV_NO = " + iIntRevNo.ToString();
                            break;
                        case (int)Shared.NucleusEnumerators.CustomObjectTypes.PROJECT:
                            slcols[0] = "*, SELECT * FROM CUSTOM_PROJECT_CHAR_DETAILS WHERE OBJECT_ID= " + iObjectId.ToString() +
                                " AND OBJECT_TYPE = " + iObjectType.ToString() + " AND OBJECT_REV_NO = " + iIntRevNo.ToString();
                            break;
                        case (int)Shared.NucleusEnumerators.CustomObjectTypes.PRODUCTSTRUCTURE:
                            slcols[0] = "*, SELECT * FROM CUSTOM_PRODUCT_STRUCTURE_CHAR_DETAILS WHERE OBJECT_ID= " + iObjectId.ToString() +
                                " AND OBJECT_TYPE = " + iObjectType.ToString() + " AND OBJECT_REV_NO = " + iIntRevNo.ToString();
                            break;
                        case (int)Shared.NucleusEnumerators.CustomObjectTypes.PRODUCTSYSTEM:
                            slcols[0] = "*, SELECT * FROM CUSTOM_PRODUCT_SYSTEM_CHAR_DETAILS WHERE OBJECT_ID= " + iObjectId.ToString() +
                                " AND OBJECT_TYPE = " + iObjectType.ToString() + " AND OBJECT_REV_NO = " + iIntRevNo.ToString();
                            break;
                        case (int)Shared.NucleusEnumerators.CustomObjectTypes.CHANGE_REQUEST:
                            slcols[0] = "*, SELECT * FROM CUSTOM_CHANGE_REQUEST_CHAR_DETAILS WHERE OBJECT_ID= " + iObjectId.ToString() +
                                " AND OBJECT_TYPE = " + iObjectType.ToString() + " AND OBJECT_REV_NO = " + iIntRevNo.ToString();
                            break;
                        case (int)Shared.NucleusEnumerators.CustomObjectTypes.CHANGE_NOTE:
                            slcols[0] = "*, SELECT * FROM CUSTOM_CHANGE_NOTE_CHAR_DETAILS WHERE OBJECT_ID= " + iObjectId.ToString() +
                                " AND OBJECT_TYPE = " + iObjectType.ToString() + " AND OBJECT_REV_NO = " + iIntRevNo.ToString();
                            break;
                        case (int)Shared.NucleusEnumerators.CustomObjectTypes.BOM:
                            slcols[0] = "*, SELECT * FROM CUSTOM_BOM_CHAR_DETAILS WHERE OBJECT_ID= " + iObjectId.ToString() +
                                " AND OBJECT_TYPE = " + iObjectType.ToString() + " AND OBJECT_REV_NO = " + iIntRevNo.ToString();
                            break;
                        case (int)Shared.NucleusEnumerators.CustomObjectTypes.PROJECT_ORDER:
                            slcols[0] = "*, SELECT * FROM CUSTOM_PROJECT_ORDER_TYPE_CHAR_DETAILS WHERE OBJECT_ID= " + iObjectId.ToString() +
                                " AND OBJECT_TYPE = " + iObjectType.ToString() + " AND OBJECT_REV_NO = " + iIntRevNo.ToString();
                            break;
                        case (int)Shared.NucleusEnumerators.CustomObjectTypes.MATERIALREQUISITION:
                            slcols[0] = "*, SELECT * FROM CUSTOM_GENO_CHAR_DETAILS WHERE OBJECT_ID= " + iObjectId.ToString() +
                                " AND OBJECT_TYPE = " + iObjectType.ToString() + " AND OBJECT_REV_NO = " + iIntRevNo.ToString();
                            break;
                        case (int)Shared.NucleusEnumerators.CustomObjectTypes.TRANSMITTAL:
                            slcols[0] = "*, SELECT * FROM CUSTOM_TRANSMITTAL_CHAR_DETAILS WHERE OBJECT_ID= " + iObjectId.ToString() +
                                " AND OBJECT_TYPE = " + iObjectType.ToString() + " AND OBJECT_REV_NO = " + iIntRevNo.ToString();
                            break;
                        case (int)Shared.NucleusEnumerators.CustomObjectTypes.USER:
                            slcols[0] = "*, SELECT * FROM CUSTOM_USER_CHAR_DETAILS WHERE OBJECT_ID= " + iObjectId.ToString() +
                                " AND OBJECT_TYPE = " + iObjectType.ToString() + " AND OBJECT_REV_NO = " + iIntRevNo.ToString();
                            break;
                        case (int)Shared.NucleusEnumerators.CustomObjectTypes.TIMESHEET:
                            slcols[0] = "*, SELECT * FROM CUSTOM_TIMESHEET_CHAR_DETAILS WHERE OBJECT_ID= " + iObjectId.ToString() +
                                " AND OBJECT_TYPE = " + iObjectType.ToString() + " AND OBJECT_REV_NO = " + iIntRevNo.ToString();
                            break;
                        case (int)Shared.NucleusEnumerators.CustomObjectTypes.SUBMITTALS:
                            slcols[0] = "*, SELECT * FROM CUSTOM_SUBMITTAL_CHAR_DETAILS WHERE OBJECT_ID= " + iObjectId.ToString() +
                                " AND OBJECT_TYPE = " + iObjectType.ToString() + " AND OBJECT_REV_NO = " + iIntRevNo.ToString();
                            break;
                        case (int)Shared.NucleusEnumerators.CustomObjectTypes.USERORIGIN:
                            slcols[0] = "*, SELECT * FROM CUSTOM_USER_ORIGIN_CHAR_DETAILS WHERE OBJECT_ID= " + iObjectId.ToString() +
                                " AND OBJECT_TYPE = " + iObjectType.ToString() + " AND OBJECT_REV_NO = " + iIntRevNo.ToString();
                            break;
                        case (int)Shared.NucleusEnumerators.CustomObjectTypes.BOQ:
                            slcols[0] = "*, SELECT * FROM CUSTOM_BOQ_CHAR_DETAILS WHERE OBJECT_ID= " + iObjectId.ToString() +
                                " AND OBJECT_TYPE = " + iObjectType.ToString() + " AND OBJECT_REV_NO = " + iIntRevNo.ToString();
                            break;
                        case (int)Shared.NucleusEnumerators.CustomObjectTypes.CONTRACTREFERENCE:
                            slcols[0] = "*, SELECT * FROM CUSTOM_CRS_CHAR_DETAILS WHERE OBJECT_ID= " + iObjectId.ToString() +
                                " AND OBJECT_TYPE = " + iObjectType.ToString() + " AND OBJECT_REV_NO = " + iIntRevNo.ToString();
                            break;
                        case (int)Shared.NucleusEnumerators.CustomObjectTypes.SNAG:
                            slcols[0] = "*, SELECT * FROM CUSTOM_SNAG_CHAR_DETAILS WHERE OBJECT_ID= " + iObjectId.ToString() +
                                " AND OBJECT_TYPE = " + iObjectType.ToString() + " AND OBJECT_REV_NO = " + iIntRevNo.ToString();
                            break;
                        case (int)Shared.NucleusEnumerators.CustomObjectTypes.ISSUE:
                            slcols[0] = "*, SELECT * FROM CUSTOM_ISSUE_CHAR_DETAILS WHERE OBJECT_ID= " + iObjectId.ToString() +
                                " AND OBJECT_TYPE = " + iObjectType.ToString() + " AND OBJECT_REV_NO = " + iIntRevNo.ToString();
                            break;
                        case (int)Shared.NucleusEnumerators.CustomObjectTypes.SAFETY:
                            slcols[0] = "*, SELECT * FROM CUSTOM_SAFETY_CHAR_DETAILS WHERE OBJECT_ID= " + iObjectId.ToString() +
                                " AND OBJECT_TYPE = " + iObjectType.ToString() + " AND OBJECT_REV_NO = " + iIntRevNo.ToString();
                            break;
                        case (int)Shared.NucleusEnumerators.CustomObjectTypes.QUALITY:
                            slcols[0] = "*, SELECT * FROM CUSTOM_QUALITY_CHAR_DETAILS WHERE OBJECT_ID= " + iObjectId.ToString() +
                                " AND OBJECT_TYPE = " + iObjectType.ToString() + " AND OBJECT_REV_NO = " + iIntRevNo.ToString();
                            break;
                        case (int)Shared.NucleusEnumerators.CustomObjectTypes.TASK_RULE:
                            slcols[0] = "*, SELECT * FROM CUSTOM_TASK_RULE_CHAR_DETAILS WHERE OBJECT_ID= " + iObjectId.ToString() +
                                " AND OBJECT_TYPE = " + iObjectType.ToString() + " AND OBJECT_REV_NO = " + iIntRevNo.ToString();
                            break;
                        case (int)Shared.NucleusEnumerators.CustomObjectTypes.RULE:
                            slcols[0] = "*, SELECT * FROM CUSTOM_RULE_CHAR_DETAILS WHERE OBJECT_ID= " + iObjectId.ToString() +
                                " AND OBJECT_TYPE = " + iObjectType.ToString() + " AND OBJECT_REV_NO = " + iIntRevNo.ToString();
                            break;
                    }

                    // odsselected receives the stored custom values of this document revision, and
                    // only its first row is compared.
                    iResult = oTools.GetData(oTools.Native, slcols, ref odsselected, ref sMessageContent);

                    if (iResult != 1) throw new System.Exception(sMessageContent);

                    // If the document has no stored values row, the mandatory checks are skipped
                    // and the method still returns 1.
                    if (odsselected != null && odsselected.Tables.Count > 0 && odsselected.Tables[0].Rows.Count > 0)
                    {
                        // Team-level fields are checked first. A field counts as mandatory only
                        // when IS_MANDATORY reads exactly "1", and as missing when its column
                        // converts to an empty string, which includes DBNull. For example, with
                        // field A mandatory and null and field B optional, the loop stops at A
                        // with bError set to true.
                        for (int ictn = 0; ictn < odsFields.Tables[0].Rows.Count; ictn++)
                        {
                            if (odsFields.Tables[0].Rows[ictn]["IS_MANDATORY"].ToString() == "1")
                            {
                                sFieldName = odsFields.Tables[0].Rows[ictn]["FIELD_NAME"].ToString();
                                // If FIELD_NAME is not a column of the details table, this indexer
                                // throws, and the catch returns -1 with sErr taken from
                                // sMessageContent.
                                if (odsselected.Tables[0].Rows[0][sFieldName].ToString() == "")
                                {
                                    bError = true;
                                    break;
                                }
                            }
                            sFieldName = "";
                        }

                        // Workflow-level fields are checked only when each team-level mandatory
                        // field had a value. In either list, the first missing field ends its
                        // loop.
                        if (bError == false)
                        {
                            for (int ictn = 0; ictn < odsFields.Tables[1].Rows.Count; ictn++)
                            {
                                if (odsFields.Tables[1].Rows[ictn]["IS_MANDATORY"].ToString() == "1")
                                {
                                    sFieldName = odsFields.Tables[1].Rows[ictn]["FIELD_NAME"].ToString();
                                    if (odsselected.Tables[0].Rows[0][sFieldName].ToString() == "")
                                    {
                                        bError = true;
                                        break;
                                    }
                                }
                                sFieldName = "";
                            }
                        }
                    }
                }

                // The failing field's name is not passed back; the caller gets the single M_5888
                // message.
                if (bError == true)
                {
                    sErr = WMsg.MsgManager.GetMessage("M_5888");
                    return -1; //Failed
                }

                return 1; //success
            }

            catch (System.Exception)
            {
                // Any exception returns -1 with sErr set to sMessageContent. For rethrown GetData
                // errors that is the database text; for any other exception it is whatever the
                // variable held at that point.
                sErr = sMessageContent;
                return -1;
            }
        }

        #endregion

        private void tsmSendMail_Click(object sender, EventArgs e)
        {
            SendMail();
        }
        private void tsmLook_Click(object sender, EventArgs e)
        {

        }
        private void tsmDefaultView_Click(object sender, EventArgs e)
        {

        }


        private void gridView1_CustomDrawGroupRow(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
        {
            try
            {
                // For a group row on a DateTime column whose group value is DBNull, the group text
                // is cut so that it starts at its first "(". For example, a text of "X: (3)"
                // becomes "(3)". If e.Info is not a group row, or the text has no "(", the
                // resulting exception is swallowed and the default text stays.
                GridGroupRowInfo info = e.Info as GridGroupRowInfo;

                if ((info.EditValue == DBNull.Value) && (info.Column.ColumnType == typeof(DateTime)))
                {
                    info.GroupText = info.GroupText.Substring(info.GroupText.IndexOf("("));
                }
            }
            catch
            {
                //do nothing
            }
        }

        private void tsmSendToPFolder_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors inside SendToPersonalFolder are logged there; anything that escapes is
                // ignored here.
                SendToPersonalFolder();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sends the document to Personal Folder
        /// </summary>
        private void SendToPersonalFolder()
        {
            DevExpress.XtraGrid.Views.Grid.GridView dgre = null;
            Utilities.DocumentTools DTools = null;
            try
            {
                string sError = string.Empty;
                // The grid's focused view is what gets sent, and it can be a view other than
                // gridView1. If it is not a GridView, the cast throws and the error is logged.
                dgre = (DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView;

                DTools = new Utilities.DocumentTools(ref oTools);
                // An exception is raised only when the call returns false and also supplies error
                // text. A false result with an empty sError ends without any message. The
                // arguments 0 and "OBJECT_ID" are passed as given.
                if (!DTools.SendToPersonalFolder(dgre, 0, "OBJECT_ID", ref sError) && sError.Length > 0) throw new Exception(sError);
            }
            catch (System.Exception Ex)
            {
                try
                {
                    // Failures are written through oTools.ErrorLog rather than shown to the user,
                    // and an error while logging is itself ignored.
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "SendToPersonalFolder", this.Name, "Document");
                }
                catch (Exception) { }
            }
            finally
            {
                // The finally block drops both references whether or not the send succeeded.
                dgre = null;
                DTools = null;
            }
        }

        private void tsFindTask_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void tsmGoToProject_Click(object sender, EventArgs e)
        {
            int iDocumentNo, iOrderId;
            Boolean blAllowed = false;
            string sErr = string.Empty;
            try
            {
                DataSet ods = new DataSet();
                // CheckMultipleDocsSelected must return 1 for the action to continue. Any other
                // result ends it here with no further message from this method.
                if (CheckMultipleDocsSelected(ref ods) != 1)
                    return;

                // A project can be opened only from a single selected row. More than one selected
                // row shows M_2673, and zero selected rows does nothing.
                int[] iSelectedRows = gridView1.GetSelectedRows();
                if (iSelectedRows.Length > 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2673"), oTools.ApplicationName,
                       MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (iSelectedRows.Length == 1)
                {
                    DataRow dr = gridView1.GetDataRow(gridView1.GetSelectedRows()[0]);
                    // A value that fails to parse becomes 0. That is not -2, so the row still goes
                    // on to the security check.
                    int.TryParse(dr["IDOC_ID"].ToString(), out iDocumentNo);
                    int.TryParse(dr["ORDER_ID"].ToString(), out iOrderId);
                    // An ORDER_ID of -2 takes the M_9418 branch instead of opening a project.
                    if (iOrderId != -2)
                    {
                        WSecurity.CSecurity CSecurity = new WSecurity.CSecurity(ref oTools);
                        // Read access on the row's ORDER_ID must be granted before GetProjects
                        // runs. If it is denied, the text returned by SM_CheckSecurity is shown.
                        blAllowed = CSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Project, iOrderId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ReadAccess, ref sErr);
                        if (!blAllowed)
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        GetProjects(iDocumentNo);
                    }
                    else
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9418"), oTools.ApplicationName,
                         MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (System.Exception Ex)
            {
                try
                {
                    // Errors here are logged, not shown.
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document Workspace");
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// opens the selected project
        /// </summary>
        /// <param name="iDocumentno">Selected Documentno</param>
        private void GetProjects(int iDocumentno)
        {
            string[] sQuery = new string[1];
            string sErr = string.Empty;
            DataSet dsGetData = new DataSet();
            try
            {
                // The UNION combines projects linked through ORDER_DOCUMENTS with the document's
                // own ORDER_ID from DOC_INFO and drops duplicate ids. A document tied to project
                // 40 in both tables therefore yields one row.
                sQuery[0] = @"*,SELECT DISTINCT ORDER_ID FROM ORDER_DOCUMENTS WHERE IDOC_ID=" + iDocumentno + @"  UNION select ORDER_ID from DOC_INFO where IDOC_ID=" + iDocumentno + "";

                // Success is judged by the rows returned rather than by the GetData result. An
                // empty or missing result falls through to the M_4073 message.
                oTools.GetData(oTools.Native, sQuery, ref dsGetData, ref sErr);
                if (dsGetData != null && dsGetData.Tables.Count > 0 && dsGetData.Tables[0].Rows.Count > 0)
                {
                    int iProjectId;
                    if (dsGetData.Tables[0].Rows.Count == 1)
                    {
                        // With exactly one project, its description is fetched using the same
                        // union as a subquery, and the project is opened by id and description.
                        sQuery[0] = @"*,SELECT DISTINCT ORDER_DESCRIPTION FROM ORDER_MASTER WHERE ORDER_ID IN (SELECT DISTINCT ORDER_ID FROM ORDER_DOCUMENTS WHERE IDOC_ID=" + iDocumentno + @" UNION select ORDER_ID from DOC_INFO where IDOC_ID=" + iDocumentno + ")";
                        DataRow dr = dsGetData.Tables[0].Rows[0];
                        int.TryParse(dr["ORDER_ID"].ToString(), out iProjectId);
                        dsGetData = new DataSet();
                        oTools.GetData(oTools.Native, sQuery, ref dsGetData, ref sErr);
                        // The description comes from the first row of the second query. If that
                        // query returns no rows, the indexer throws and the catch logs the error.
                        dr = dsGetData.Tables[0].Rows[0];
                        oTools.Show_Project(iProjectId, dr["ORDER_DESCRIPTION"].ToString());
                    }
                    else
                    {
                        // With several projects, the search dialog is preloaded with their ids
                        // through iOrderNumber, and the user picks among them.
                        Search.frmOrderSearch dlg = new Search.frmOrderSearch(ref oTools);
                        dlg.iOrderNumber = new int[dsGetData.Tables[0].Rows.Count];
                        for (int nRowIndx = 0; nRowIndx < dsGetData.Tables[0].Rows.Count; nRowIndx++)
                        {
                            DataRow dr = dsGetData.Tables[0].Rows[nRowIndx];
                            int.TryParse(dr["ORDER_ID"].ToString(), out dlg.iOrderNumber[nRowIndx]);
                        }
                        dlg.ShowDialog();
                        // Only an OK result with at least one row continues. The first result row
                        // decides which project opens, even when several rows are returned.
                        if (dlg.DialogResult == DialogResult.OK)
                        {
                            if (dlg.oDsSearchResult != null && dlg.oDsSearchResult.Tables.Count > 0 && dlg.oDsSearchResult.Tables[0].Rows.Count > 0)
                            {
                                DataRow[] oSelectedRows = new DataRow[dlg.oDsSearchResult.Tables[0].Rows.Count];
                                if (dlg.oDsSearchResult.Tables[0].Rows.Count > 0)
                                {
                                    for (int rowindx = 0; rowindx < dlg.oDsSearchResult.Tables[0].Rows.Count; rowindx++)
                                    {
                                        oSelectedRows[rowindx] = dlg.oDsSearchResult.Tables[0].Rows[rowindx];
                                    }
                                    int.TryParse(oSelectedRows[0]["ORDER_ID"].ToString(), out iProjectId);
                                    oTools.Show_Project(iProjectId, oSelectedRows[0]["ORDER_DESCRIPTION"].ToString());
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Reached when the union query found no project for the document.
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4073"), oTools.ApplicationName,
                      MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (System.Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document Workspace");
                }
                catch (Exception) { }
            }
        }
        #endregion
    }
}
