/*
 * Produces the number for a new document or correspondence on the add-document form.
 * DisplayDocumentNumber first reads the entered property values of the current view from
 * oDsDOCpropCommon. It adds database lookups for the user, the task and the level, and gathers
 * everything in the shared FIELD_NAME/VALUE table oDsMapFields. It then picks one generator: the
 * project template through GenerateDocumentNumber and DocGen.Generator, or a level template or
 * module rule through NumberGen. The result goes back into the DOC_NO property row and the form
 * fields sTempDocNo, iDocNumberTemplateId and oDsUpdateFlag. oDsDOCpropCommon must hold its rows
 * and oDsMapFields must exist before the call, and every method here reports status as an integer
 * and errors through a ref string instead of throwing.
 */
using System;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using DevExpress.XtraEditors.Repository;
using System.Reflection;
using System.Data;
using System.Windows.Forms;

namespace Document
 {
    public partial class frmAddDocument : System.Windows.Forms.Form
    {

        /// <summary>
        /// Builds the document number for the form: reads the entered property values for the
        /// current view, writes them into the FIELD_NAME/VALUE table oDsMapFields, picks a
        /// numbering rule, and writes the generated number back into the DOC_NO property row.
        /// Errors are not thrown to the caller; the message is returned in rsErr and also logged.
        /// </summary>
        private void DisplayDocumentNumber(ref string rsErr)
        {
            // iRetval holds the status of the last GetData or generator call; the checks after
            // generation read whatever value the chosen generator left in it.
            int iRetval = -1;
            DataSet DSTEMP = new DataSet();
            // DSLOG receives the batched discipline and level queries and is read by table name
            // throughout the rest of the method.
            DataSet DSLOG = new DataSet();
            // Two slots for the batch sent to GetData: the discipline query and, when a level key
            // is set, the level query.
            string[] saSql = new string[2];
            string sErrMsg = string.Empty;
            string sDocumentNumber = string.Empty;
            // CanChanageNumLogic starts at -1, but once it goes through int.TryParse it is either
            // the parsed number or 0, so an empty CAN_CHANGE_NUM_LOGIC becomes 0 and selects the
            // plain "TEMPLATE" mode.
            int CanChanageNumLogic = -1;
            // docNumgenTypeId stays -1 unless level data is read; any value of 0 or below counts
            // as no level template. Example: an empty DOC_NUM_TMPL_ID parses to 0 and leads to the
            // same choice as -1.
            int docNumgenTypeId = -1;
            // iNewTemplateId receives the template id chosen by NumberGen.Generate and is copied
            // into iDocNumberTemplateId after each such call.
            int iNewTemplateId = 0;
            bool HasTemplate = false;
            string sProjNo = string.Empty;
            string sSheetNo = string.Empty;
            string sDocOriginCode = string.Empty;
            string sMailDirection = string.Empty;
            string sRevNo = string.Empty;
            string sExtAgencyRefNo = string.Empty;
            DateTime dtExtAgencyRefNoDate = new DateTime();
            string sDueDate = string.Empty;
            string sDocramIssueDate = string.Empty;
            string sDocRecdDate = string.Empty;
            string sDocReqExptDate = string.Empty;
            string sDocReqd = string.Empty;
            string sClient = string.Empty;
            string sToBeRepliedBy = string.Empty;
            string sUserRevNo = string.Empty;
            string sContractNo = string.Empty;
            // drDRO holds the result of each property lookup in turn; drDROR is used only for the
            // reverse mappings after a number is generated.
            DataRow[] drDRO = null;
            DataRow[] drDROR = null;
            // iTemplateRetval keeps -1 when no project is set, so the level branch further down
            // can still run for documents without a project.
            int iTemplateRetval = -1;
            // iCheckTemplate starts at -2 so that, without an ORDER_ID row, it fails every "> 0"
            // check; once parsed it is either the order key or 0.
            int iCheckTemplate = -2;
            string sSysCode = string.Empty; string sCoRef = string.Empty;
            try
            {
                // Both queries go to GetData in one batch, so the result tables come back in this
                // order: table 0 is the user's discipline code and table 1, present only when a
                // level key is set, is the level row.
                saSql[0] = "*,SELECT DISPLN_CODE FROM USER_MSTR WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName.ToString().Trim()) + "'";
                // A key of -1 means no level; every other value, including 0, adds the level query
                // and the later level mappings.
                if (iDOC_GENO_Key != -1)
                {
                    // This is only added when a level key is known. When it is absent, saSql[1]
                    // stays null and DSLOG has a single table, which is why later code checks
                    // Tables.Count > 1 before using LEVEL_CODE_INFO.
                    saSql[1] = "*,SELECT GN.LEVEL_CODE, DOM.CODE AS DOC_ORIGIN_CODE,DL.DOC_NUM_TMPL_ID,DL.CAN_CHANGE_NUM_LOGIC FROM GENEALOGY GN INNER JOIN DP_LEVEL_DOC DL on DL.GENO_KEY=GN.GENO_KEY INNER JOIN DOC_ORG_MSTR DOM ON DOM.ID=DL.DOC_ORIGIN_CODE WHERE GN.GENO_KEY = " + iDOC_GENO_Key.ToString();
                }
                // Only a GetData result of 1 leads to the table renaming below.
                if (oTools.GetData(oTools.Native, saSql, ref DSLOG, ref sErrMsg) == 1)
                {
                    // The renaming runs only when at least one table came back.
                    if (DSLOG != null && DSLOG.Tables.Count > 0)
                    {
                        // The tables are renamed so later code can look them up by name instead of
                        // by position.
                        DSLOG.Tables[0].TableName = "DISPLN_CODE_INFO";
                        // The level table is renamed only when the second query was part of the
                        // batch and returned a table.
                        if (DSLOG.Tables.Count > 1)
                            DSLOG.Tables[1].TableName = "LEVEL_CODE_INFO";
                    }
                }
               

                // Every property lookup below filters on the same view id and view type, so a
                // value entered under another view is never picked up. When nothing matches a
                // field, its local variable keeps its empty default.
                if (oDsDOCpropCommon != null && oDsDOCpropCommon.Tables.Count > 0 && oDsDOCpropCommon.Tables[0].Rows.Count > 0)
                {
                    // The DOC_NO row of the current view is read first, because its value decides
                    // whether a number is generated at all.
                    drDRO = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='DOC_NO'AND VIEW_ID=" + iPropertyViewValue.ToString()+" AND VIEW_TYPE="+iViewType.ToString());
                    // Only the first matching row is used; a second DOC_NO row for the same view
                    // and type is ignored.
                    if (drDRO != null && drDRO.Length != 0)
                        sDocumentNumber = drDRO[0]["DEFAULT_VALUE"].ToString();

                    // If a document number is already present, nothing is regenerated and the map
                    // table is left untouched. This return happens before the finally block, which
                    // still runs.
                    if (sDocumentNumber.Length > 0)
                        return;

                    // ORDER_ID supplies two values: its shown text becomes sProjNo, which is
                    // mapped as PROJ_NO and switches project numbering on, and its internal value
                    // becomes the numeric order key.
                    drDRO = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='ORDER_ID'AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                    if (drDRO != null && drDRO.Length != 0)
                    {
                        sProjNo = drDRO[0]["DEFAULT_VALUE"].ToString();
                        // DEFAULT_VALUE_INTERNAL on the ORDER_ID row is the numeric key used later
                        // for the template and order-type checks. If it does not parse, TryParse
                        // sets it to 0, so the "> 0" check further down treats it as absent.
                        int.TryParse(drDRO[0]["DEFAULT_VALUE_INTERNAL"].ToString(), out iCheckTemplate);
                    }

                    // DOC_ORIGIN is read from DEFAULT_VALUE_INTERNAL rather than the shown text,
                    // so the map gets the stored origin code; an empty value triggers the default
                    // lookup further down.
                    drDRO = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='DOC_ORIGIN'AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                    if (drDRO != null && drDRO.Length != 0)
                    {
                        sDocOriginCode = drDRO[0]["DEFAULT_VALUE_INTERNAL"].ToString();
                    }

                    // SHEET_NO is mapped for every document type and is written as an empty string
                    // when the view has no such field.
                    drDRO = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='SHEET_NO'AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                    if (drDRO != null && drDRO.Length != 0)
                    {
                        sSheetNo = drDRO[0]["DEFAULT_VALUE"].ToString();
                    }
                    // The REV_NO_VALUE property is mapped under the different name USER_REV_NO,
                    // and only for documents.
                    drDRO = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REV_NO_VALUE' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                    if (drDRO != null && drDRO.Length != 0)
                    {
                        sUserRevNo = drDRO[0]["DEFAULT_VALUE"].ToString();
                    }

                    // REVISION_NO is mapped in both the document and the correspondence branch.
                    drDRO = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REVISION_NO' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                    if (drDRO != null && drDRO.Length != 0)
                    {
                        sRevNo = drDRO[0]["DEFAULT_VALUE"].ToString();
                    }

                    // The external agency number and its receipt date are mapped only when
                    // iCalledForCorrespondence is 0.
                    drDRO = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='EXT_AGENCY_TRN_NO' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                    if (drDRO != null && drDRO.Length != 0)
                    {
                        sExtAgencyRefNo = drDRO[0]["DEFAULT_VALUE"].ToString();
                    }

                    drDRO = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='EXT_AGENCY_TRN_RCPT_DATE' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                    // DateTime.TryParse reads the text with the current culture; text it cannot
                    // read, or a missing row, leaves the default DateTime, and that value rather
                    // than an empty string is what gets mapped.
                    if (drDRO != null && drDRO.Length != 0)
                       DateTime.TryParse(drDRO[0]["DEFAULT_VALUE"].ToString(), out dtExtAgencyRefNoDate);

                    // The date fields from here on keep the property text exactly as entered;
                    // unlike the receipt date above, they are not parsed.
                    drDRO = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='EXPECTED_REPLY_DATE' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                    if (drDRO != null && drDRO.Length != 0)
                        sDueDate = drDRO[0]["DEFAULT_VALUE"].ToString();

                    drDRO = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='LETTER_DATE' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                    if (drDRO != null && drDRO.Length != 0)
                        sDocramIssueDate = drDRO[0]["DEFAULT_VALUE"].ToString();

                    drDRO = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='CORR_ISSUE_DATE' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                    // The CORR_ISSUE_DATE value is read into sContractNo and mapped back under
                    // CORR_ISSUE_DATE, so the variable name does not match its content.
                    if (drDRO != null && drDRO.Length != 0)
                        sContractNo = drDRO[0]["DEFAULT_VALUE"].ToString();

                    drDRO = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='CORR_RECEIPT_DATE' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                    if (drDRO != null && drDRO.Length != 0)
                        sDocRecdDate = drDRO[0]["DEFAULT_VALUE"].ToString();

                    drDRO = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='EXPECTED_REPLY_RECEIPT_DATE' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                    if (drDRO != null && drDRO.Length != 0)
                        sDocReqExptDate = drDRO[0]["DEFAULT_VALUE"].ToString();

                    // REPLY_REQUIRED, REPLY_RECEIVED_BY and TO_BE_REPLIED_BY are mapped only for
                    // correspondence; the REPLY_RECEIVED_BY value is held in sClient.
                    drDRO = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REPLY_REQUIRED' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                    if (drDRO != null && drDRO.Length != 0)
                        sDocReqd = drDRO[0]["DEFAULT_VALUE"].ToString();

                    drDRO = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REPLY_RECEIVED_BY' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                    if (drDRO != null && drDRO.Length != 0)
                        sClient = drDRO[0]["DEFAULT_VALUE"].ToString();

                    drDRO = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='TO_BE_REPLIED_BY' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                    if (drDRO != null && drDRO.Length != 0)
                        sToBeRepliedBy = drDRO[0]["DEFAULT_VALUE"].ToString();

                    // CORRESPONDENCE_REF_NO is mapped only for correspondence, while SYSTEM_CODE
                    // below is mapped for every type.
                    drDRO = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='CORRESPONDENCE_REF_NO' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                    if (drDRO != null && drDRO.Length != 0)
                        sCoRef = drDRO[0]["DEFAULT_VALUE"].ToString();

                    drDRO = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='SYSTEM_CODE' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                    if (drDRO != null && drDRO.Length != 0)
                        sSysCode = drDRO[0]["DEFAULT_VALUE"].ToString();
                }

                // FIELD_NAME is made the primary key so that Rows.Find can be used. Every mapping
                // below follows the same pattern: update the row if it exists, otherwise add it,
                // so each field name appears only once. Adding a duplicate name would throw a
                // constraint error.
                if (oDsMapFields == null || oDsMapFields.Tables.Count == 0)
                {
                    // This branch still dereferences oDsMapFields, so the dataset itself must
                    // already exist; only the empty case is handled here.
                    oDsMapFields.Tables.Add();
                    // Both columns are strings, so every value written into the map later is held
                    // as text.
                    oDsMapFields.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
                    oDsMapFields.Tables[0].Columns.Add("VALUE", typeof(string));
                    oDsMapFields.AcceptChanges();
                    // The key is set only when the table is created here; a table that arrives
                    // already filled must carry its own FIELD_NAME key, since Rows.Find throws on
                    // a table without a primary key.
                    oDsMapFields.Tables[0].PrimaryKey = new DataColumn[] { oDsMapFields.Tables[0].Columns["FIELD_NAME"] };
                    oDsMapFields.AcceptChanges();
                }

                string[] saSqlUser = new string[1];
                string sUserErrMsg = string.Empty;
                string sUSRIN = string.Empty;
                int iResult = -1;
                // The initials use their own dataset, so this lookup cannot disturb the tables in
                // DSLOG.
                DataSet oDsUserInitial = new DataSet();
                // The user's initials are mapped only for correspondence, and only when they are
                // non-empty (see the INITIAL block below).
                saSqlUser[0] = "*, SELECT INITIAL FROM USER_MSTR WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                iResult = oTools.GetData(oTools.Native, saSqlUser, ref oDsUserInitial, ref sUserErrMsg);
                // A failed or empty lookup is not reported; sUSRIN stays empty and the INITIAL
                // mapping is skipped.
                if (oDsUserInitial != null && oDsUserInitial.Tables.Count > 0 && oDsUserInitial.Tables[0].Rows.Count > 0)
                {
                    sUSRIN = oDsUserInitial.Tables[0].Rows[0]["INITIAL"].ToString();
                }
                // sGroupCode stays empty for task ids of 0 or below.
                string sGroupCode = string.Empty;

                // The group code comes from the task's WBS system. It is looked up only for a
                // positive task id and is mapped only for non-correspondence documents.
                if (iTaksID > 0)
                {
                    saSqlUser = new string[1];
                    sUserErrMsg = string.Empty;
                    DataSet oDsGroupCode = new DataSet();
                    // The join links the task's WBS entry to its order system and then to the part
                    // group whose code equals the system code, so a group code is found only when
                    // such a part group exists; the first row wins.
                    saSqlUser[0] = "*,SELECT PGM.GROUP_CODE FROM WBS_DETAILS WD  INNER JOIN  ORDER_SYSTEM OS ON WD.SYSTEM_ID = OS.ORD_SYS_ID  INNER JOIN  PART_GROUP_MSTR PGM ON OS.SYSTEM_CODE = PGM.GROUP_CODE WHERE WD.TASK_ID = " + iTaksID.ToString();
                    iRetval = oTools.GetData(oTools.Native, saSqlUser, ref oDsGroupCode, ref sUserErrMsg);
                    if (oDsGroupCode != null && oDsGroupCode.Tables.Count > 0 && oDsGroupCode.Tables[0].Rows.Count > 0)
                    {
                        sGroupCode = oDsGroupCode.Tables[0].Rows[0]["GROUP_CODE"].ToString();
                    }
                }

                // drow1 is a newly built row to add, drow2 the existing row that Rows.Find
                // returned for the same field name.
                DataRow drow1;
                DataRow drow2;

                drow2 = null;

                // Custom fields are copied first, so any custom field whose name matches a
                // standard field set later gets overwritten by the standard value.
                if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                {
                    // Each custom row's name is matched only against property rows flagged
                    // IS_CUSTOM for this view; ISNULL turns a null flag into 0, so standard fields
                    // are never copied here.
                    foreach (DataRow dr in oDsCustom.Tables[0].Rows)
                    {
                        // The field name is inserted into the filter text unescaped, so a name
                        // containing a quote would break the Select expression.
                        DataRow[] dRow = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + dr["FIELD_NAME"].ToString() + "' AND ISNULL(IS_CUSTOM,0)=1 AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                        // A custom field with no matching IS_CUSTOM row in this view is skipped
                        // and leaves any existing map row as it was.
                        if (dRow != null &&  dRow.Length != 0)
                        {
                            foreach (DataRow drRow in dRow)
                            {
                                // When the same name matches several rows, the first pass adds the
                                // map row and later passes update it, so the last matching value
                                // is kept.
                                drow2 = oDsMapFields.Tables[0].Rows.Find(drRow["FIELD_NAME"]);
                                if (drow2 != null)
                                {
                                    drow2["VALUE"] = drRow["DEFAULT_VALUE"];
                                    // AcceptChanges after every edit commits the row at once, so
                                    // rows in oDsMapFields never stay in the Added or Modified
                                    // state.
                                    oDsMapFields.AcceptChanges();
                                }
                                else
                                {
                                    drow1 = oDsMapFields.Tables[0].NewRow();
                                    drow1["FIELD_NAME"] = drRow["FIELD_NAME"];
                                    drow1["VALUE"] = drRow["DEFAULT_VALUE"];
                                    oDsMapFields.Tables[0].Rows.Add(drow1);
                                    oDsMapFields.AcceptChanges();
                                }
                                drow2 = null;
                            }
                        }
                    }
                }
                
                // iCalledForCorrespondence chooses the set of fields: 0 maps the revision and
                // external agency fields, 1 maps the reply, date and reference fields. For any
                // other value, neither of these blocks runs.
                if (iCalledForCorrespondence == 0)
                {


                    // sRevNo is stored untrimmed when the row exists but trimmed when a row is
                    // added; for example " B " stays " B " on update and becomes "B" on insert.
                    // The other fields that call Trim only in the add branch behave the same way.
                    drow2 = oDsMapFields.Tables[0].Rows.Find("REVISION_NO");
                    if (drow2 != null)
                    {
                        drow2["VALUE"] = sRevNo;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        drow1 = oDsMapFields.Tables[0].NewRow();
                        drow1["FIELD_NAME"] = "REVISION_NO";
                        drow1["VALUE"] = sRevNo.Trim();
                        oDsMapFields.Tables[0].Rows.Add(drow1);
                        oDsMapFields.AcceptChanges();
                    }

                    drow2 = null;

                    drow2 = oDsMapFields.Tables[0].Rows.Find("USER_REV_NO");
                    if (drow2 != null)
                    {
                        drow2["VALUE"] = sUserRevNo;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        drow1 = oDsMapFields.Tables[0].NewRow();
                        drow1["FIELD_NAME"] = "USER_REV_NO";
                        drow1["VALUE"] = sUserRevNo.Trim();
                        oDsMapFields.Tables[0].Rows.Add(drow1);
                        oDsMapFields.AcceptChanges();
                    }

                    drow2 = null;

                    drow2 = oDsMapFields.Tables[0].Rows.Find("EXT_AGENCY_TRN_NO");
                    if (drow2 != null)
                    {
                        drow2["VALUE"] = sExtAgencyRefNo;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        drow1 = oDsMapFields.Tables[0].NewRow();
                        drow1["FIELD_NAME"] = "EXT_AGENCY_TRN_NO";
                        drow1["VALUE"] = sExtAgencyRefNo.Trim();
                        oDsMapFields.Tables[0].Rows.Add(drow1);
                        oDsMapFields.AcceptChanges();
                    }

                    drow2 = null;

                    drow2 = oDsMapFields.Tables[0].Rows.Find("EXT_AGENCY_TRN_RCPT_DATE");
                    if (drow2 != null)
                    {
                        // The DateTime is stored in a string column, so it is held as the
                        // DateTime's default text form.
                        drow2["VALUE"] = dtExtAgencyRefNoDate;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        drow1 = oDsMapFields.Tables[0].NewRow();
                        drow1["FIELD_NAME"] = "EXT_AGENCY_TRN_RCPT_DATE";
                        drow1["VALUE"] = dtExtAgencyRefNoDate;
                        oDsMapFields.Tables[0].Rows.Add(drow1);
                        oDsMapFields.AcceptChanges();
                    }
                    // Only a non-empty group code is mapped; an empty one leaves any GROUP_CODE
                    // row from an earlier call unchanged.
                    if (sGroupCode.Length > 0)
                    {
                        drow2 = null;
                        drow2 = oDsMapFields.Tables[0].Rows.Find("GROUP_CODE");
                        if (drow2 != null)
                        {
                            drow2["VALUE"] = sGroupCode;
                            oDsMapFields.AcceptChanges();
                        }
                        else
                        {
                            drow1 = oDsMapFields.Tables[0].NewRow();
                            drow1["FIELD_NAME"] = "GROUP_CODE";
                            drow1["VALUE"] = sGroupCode;
                            oDsMapFields.Tables[0].Rows.Add(drow1);
                            oDsMapFields.AcceptChanges();
                        }
                        drow2 = null;
                    }

                }

                // In this set, dates and reference values are written without Trim in both
                // branches, while REVISION_NO, TO_BE_REPLIED_BY, REPLY_RECEIVED_BY and
                // REPLY_REQUIRED are trimmed only when their row is added.
                if (iCalledForCorrespondence == 1)
                {
                    drow2 = null;

                    // An absent EXPECTED_REPLY_DATE field writes an empty string, which replaces
                    // any value from an earlier call.
                    drow2 = oDsMapFields.Tables[0].Rows.Find("EXPECTED_REPLY_DATE");

                    if (drow2 != null)
                    {
                        drow2["VALUE"] = sDueDate;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        drow1 = oDsMapFields.Tables[0].NewRow();
                        drow1["FIELD_NAME"] = "EXPECTED_REPLY_DATE";
                        drow1["VALUE"] = sDueDate;
                        oDsMapFields.Tables[0].Rows.Add(drow1);
                        oDsMapFields.AcceptChanges();
                    }

                    drow2 = null;

                    drow2 = oDsMapFields.Tables[0].Rows.Find("REVISION_NO");
                    if (drow2 != null)
                    {
                        drow2["VALUE"] = sRevNo;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        drow1 = oDsMapFields.Tables[0].NewRow();
                        drow1["FIELD_NAME"] = "REVISION_NO";
                        drow1["VALUE"] = sRevNo.Trim();
                        oDsMapFields.Tables[0].Rows.Add(drow1);
                        oDsMapFields.AcceptChanges();
                    }

                    drow2 = null;

                    drow2 = oDsMapFields.Tables[0].Rows.Find("TO_BE_REPLIED_BY");
                    if (drow2 != null)
                    {
                        drow2["VALUE"] = sToBeRepliedBy;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        drow1 = oDsMapFields.Tables[0].NewRow();
                        drow1["FIELD_NAME"] = "TO_BE_REPLIED_BY";
                        drow1["VALUE"] = sToBeRepliedBy.Trim();
                        oDsMapFields.Tables[0].Rows.Add(drow1);
                        oDsMapFields.AcceptChanges();
                    }

                    drow2 = null;

                    drow2 = oDsMapFields.Tables[0].Rows.Find("REPLY_RECEIVED_BY");
                    if (drow2 != null)
                    {
                        drow2["VALUE"] = sClient;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        drow1 = oDsMapFields.Tables[0].NewRow();
                        drow1["FIELD_NAME"] = "REPLY_RECEIVED_BY";
                        drow1["VALUE"] = sClient.Trim();
                        oDsMapFields.Tables[0].Rows.Add(drow1);
                        oDsMapFields.AcceptChanges();
                    }

                    drow2 = null;

                    drow2 = oDsMapFields.Tables[0].Rows.Find("REPLY_REQUIRED");
                    if (drow2 != null)
                    {
                        drow2["VALUE"] = sDocReqd;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        drow1 = oDsMapFields.Tables[0].NewRow();
                        drow1["FIELD_NAME"] = "REPLY_REQUIRED";
                        drow1["VALUE"] = sDocReqd.Trim();
                        oDsMapFields.Tables[0].Rows.Add(drow1);
                        oDsMapFields.AcceptChanges();
                    }

                    drow2 = null;

                    drow2 = oDsMapFields.Tables[0].Rows.Find("EXPECTED_REPLY_RECEIPT_DATE");
                    if (drow2 != null)
                    {
                        drow2["VALUE"] = sDocReqExptDate;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        drow1 = oDsMapFields.Tables[0].NewRow();
                        drow1["FIELD_NAME"] = "EXPECTED_REPLY_RECEIPT_DATE";
                        drow1["VALUE"] = sDocReqExptDate;
                        oDsMapFields.Tables[0].Rows.Add(drow1);
                        oDsMapFields.AcceptChanges();
                    }
                    drow2 = null;

                    drow2 = oDsMapFields.Tables[0].Rows.Find("CORR_RECEIPT_DATE");
                    if (drow2 != null)
                    {
                        drow2["VALUE"] = sDocRecdDate;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        drow1 = oDsMapFields.Tables[0].NewRow();
                        drow1["FIELD_NAME"] = "CORR_RECEIPT_DATE";
                        drow1["VALUE"] = sDocRecdDate;
                        oDsMapFields.Tables[0].Rows.Add(drow1);
                        oDsMapFields.AcceptChanges();
                    }
                    drow2 = null;

                    drow2 = oDsMapFields.Tables[0].Rows.Find("LETTER_DATE");
                    if (drow2 != null)
                    {
                        drow2["VALUE"] = sDocramIssueDate;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        drow1 = oDsMapFields.Tables[0].NewRow();
                        drow1["FIELD_NAME"] = "LETTER_DATE";
                        drow1["VALUE"] = sDocramIssueDate;
                        oDsMapFields.Tables[0].Rows.Add(drow1);
                        oDsMapFields.AcceptChanges();
                    }

                    drow2 = null;

                    drow2 = oDsMapFields.Tables[0].Rows.Find("CORR_ISSUE_DATE");
                    if (drow2 != null)
                    {
                        drow2["VALUE"] = sContractNo;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        drow1 = oDsMapFields.Tables[0].NewRow();
                        drow1["FIELD_NAME"] = "CORR_ISSUE_DATE";
                        drow1["VALUE"] = sContractNo;
                        oDsMapFields.Tables[0].Rows.Add(drow1);
                        oDsMapFields.AcceptChanges();
                    }

                    drow2 = null;

                    drow2 = oDsMapFields.Tables[0].Rows.Find("CORRESPONDENCE_REF_NO");
                    if (drow2 != null)
                    {
                        drow2["VALUE"] = sCoRef;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        drow1 = oDsMapFields.Tables[0].NewRow();
                        drow1["FIELD_NAME"] = "CORRESPONDENCE_REF_NO";
                        drow1["VALUE"] = sCoRef;
                        oDsMapFields.Tables[0].Rows.Add(drow1);
                        oDsMapFields.AcceptChanges();
                    }
                    // As with the group code, an empty initial leaves an existing INITIAL row as
                    // it was.
                    if (sUSRIN.Length > 0)
                    {
                        drow2 = null;
                        drow2 = oDsMapFields.Tables[0].Rows.Find("INITIAL");
                        if (drow2 != null)
                        {
                            drow2["VALUE"] = sUSRIN;
                            oDsMapFields.AcceptChanges();
                        }
                        else
                        {
                            drow1 = oDsMapFields.Tables[0].NewRow();
                            drow1["FIELD_NAME"] = "INITIAL";
                            drow1["VALUE"] = sUSRIN;
                            oDsMapFields.Tables[0].Rows.Add(drow1);
                            oDsMapFields.AcceptChanges();
                        }
                    }
                }
               
                
                // These fields are mapped for both documents and correspondence.
                drow2 = null;

                // PROJ_NO holds the shown ORDER_ID text, not the numeric order key, and is written
                // even when empty, so a previous value is overwritten.
                drow2 = oDsMapFields.Tables[0].Rows.Find("PROJ_NO");

                if (drow2 != null)
                {
                    drow2["VALUE"] = sProjNo;
                    oDsMapFields.AcceptChanges();
                }
                else
                {
                    drow1 = oDsMapFields.Tables[0].NewRow();
                    drow1["FIELD_NAME"] = "PROJ_NO";
                    drow1["VALUE"] = sProjNo.ToString().Trim();
                    oDsMapFields.Tables[0].Rows.Add(drow1);
                    oDsMapFields.AcceptChanges();
                }

                drow2 = null;

                // SYSTEM_CODE is likewise overwritten with an empty string when the view has no
                // SYSTEM_CODE field.
                drow2 = oDsMapFields.Tables[0].Rows.Find("SYSTEM_CODE");

                if (drow2 != null)
                {
                    drow2["VALUE"] = sSysCode;
                    oDsMapFields.AcceptChanges();
                }
                else
                {
                    drow1 = oDsMapFields.Tables[0].NewRow();
                    drow1["FIELD_NAME"] = "SYSTEM_CODE";
                    drow1["VALUE"] = sSysCode.ToString().Trim();
                    oDsMapFields.Tables[0].Rows.Add(drow1);
                    oDsMapFields.AcceptChanges();
                }

                drow2 = null;

                // The parent number passed in takes priority over the main document number text
                // box. If both are blank, PARENT_DOC_NO is left unchanged, so a stale value can
                // remain.
                if (sParentDocNumber.Trim().Length > 0)
                {
                    // sParentDocNumber is stored untrimmed when the row already exists and trimmed
                    // when a row is added.
                    drow2 = oDsMapFields.Tables[0].Rows.Find("PARENT_DOC_NO");
                    if (drow2 != null)
                    {
                        drow2["VALUE"] = sParentDocNumber;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        drow1 = oDsMapFields.Tables[0].NewRow();
                        drow1["FIELD_NAME"] = "PARENT_DOC_NO";
                        drow1["VALUE"] = sParentDocNumber.ToString().Trim();
                        oDsMapFields.Tables[0].Rows.Add(drow1);
                        oDsMapFields.AcceptChanges();
                    }
                }

                else if (txtMainDocNo.Text.Trim().Length > 0)
                {
                    // The main document number text is trimmed in both branches here.
                    drow2 = oDsMapFields.Tables[0].Rows.Find("PARENT_DOC_NO");
                    if (drow2 != null)
                    {
                        drow2["VALUE"] = txtMainDocNo.Text.Trim();
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        drow1 = oDsMapFields.Tables[0].NewRow();
                        drow1["FIELD_NAME"] = "PARENT_DOC_NO";
                        drow1["VALUE"] = txtMainDocNo.Text.Trim();
                        oDsMapFields.Tables[0].Rows.Add(drow1);
                        oDsMapFields.AcceptChanges();
                    }
                }

                drow2 = null;

                // DOC_ORIGIN is the only mapping that may query the database for a fallback value
                // before it is written.
                drow2 = oDsMapFields.Tables[0].Rows.Find("DOC_ORIGIN");

                if (drow2 != null)
                {
                    // If no origin was entered, it falls back to the default stored for the first
                    // selected, displayed view of this genealogy key. A failed query throws and
                    // ends in rsErr. If there is no view, the id stays -2 and the second query
                    // then matches no rows.
                    if (sDocOriginCode == "")
                    {
                        string[] saSqlOrigin = new string[1];
                        DataSet oDsOriginView = new DataSet();
                        DataSet oDsOriginDefault = new DataSet();
                        int iViewID = -2;
                        // Only views with CUSTOMIZE_OBJECT 0, IS_SELECTED_VIEW 1 and DISPLAY 1
                        // qualify, and when several qualify, only the first returned row is used.
                        saSqlOrigin[0] = "*,SELECT DISTINCT VIEW_ID FROM OBJECT_GENO_FIELDS WHERE CUSTOMIZE_OBJECT=0 AND IS_SELECTED_VIEW=1 AND DISPLAY=1 AND GENO_KEY = " + iDocGenKey.ToString();

                        iRetval = oTools.GetData(oTools.Native, saSqlOrigin, ref oDsOriginView, ref sErrMsg);
                        // Unlike the other lookups in this method, a failed query here throws, so
                        // numbering stops and only rsErr reports the problem.
                        if (iRetval != 1) { throw new Exception(sErrMsg); }
                        if (oDsOriginView != null && oDsOriginView.Tables.Count > 0 && oDsOriginView.Tables[0].Rows.Count > 0)
                            int.TryParse(oDsOriginView.Tables[0].Rows[0]["VIEW_ID"].ToString(), out iViewID);
                        saSqlOrigin[0] = "*,SELECT DEFAULT_VALUE_INTERNAL FROM OBJECT_GENO_FIELDS WHERE FIELD_NAME = 'DOC_ORIGIN' AND CUSTOMIZE_OBJECT=0 AND GENO_KEY=" + iDocGenKey.ToString() + " AND VIEW_ID= " + iViewID.ToString();
                        iRetval = oTools.GetData(oTools.Native, saSqlOrigin, ref oDsOriginDefault, ref sErrMsg);
                        if (iRetval != 1) { throw new Exception(sErrMsg); }
                        if (oDsOriginDefault != null && oDsOriginDefault.Tables.Count > 0 && oDsOriginDefault.Tables[0].Rows.Count > 0)
                            if (oDsOriginDefault.Tables[0].Rows[0]["DEFAULT_VALUE_INTERNAL"] != DBNull.Value && oDsOriginDefault.Tables[0].Rows[0]["DEFAULT_VALUE_INTERNAL"] != string.Empty)
                                sDocOriginCode = oDsOriginDefault.Tables[0].Rows[0]["DEFAULT_VALUE_INTERNAL"].ToString();
                    }

                    // With no entered code and no default found, DOC_ORIGIN is written as an empty
                    // string.
                    drow2["VALUE"] = sDocOriginCode.ToString();
                    oDsMapFields.AcceptChanges();
                }
                else
                {
                    // Same fallback as the branch above; the only difference is that a new row is
                    // added instead of an existing one being updated.
                    if (sDocOriginCode == "")
                    {
                        string[] saSqlOrigin = new string[1];
                        DataSet oDsOriginView = new DataSet();
                        DataSet oDsOriginDefault = new DataSet();
                        int iViewID = -2;
                        saSqlOrigin[0] = "*,SELECT DISTINCT VIEW_ID FROM OBJECT_GENO_FIELDS WHERE CUSTOMIZE_OBJECT=0 AND IS_SELECTED_VIEW=1 AND DISPLAY=1 AND GENO_KEY = " + iDocGenKey.ToString();

                        iRetval = oTools.GetData(oTools.Native, saSqlOrigin, ref oDsOriginView, ref sErrMsg);
                        if (iRetval != 1) { throw new Exception(sErrMsg); }
                        if (oDsOriginView != null && oDsOriginView.Tables.Count > 0 && oDsOriginView.Tables[0].Rows.Count > 0)
                            int.TryParse(oDsOriginView.Tables[0].Rows[0]["VIEW_ID"].ToString(), out iViewID);
                        saSqlOrigin[0] = "*,SELECT DEFAULT_VALUE_INTERNAL FROM OBJECT_GENO_FIELDS WHERE FIELD_NAME = 'DOC_ORIGIN' AND CUSTOMIZE_OBJECT=0 AND GENO_KEY=" + iDocGenKey.ToString() + " AND VIEW_ID= " + iViewID.ToString();
                        iRetval = oTools.GetData(oTools.Native, saSqlOrigin, ref oDsOriginDefault, ref sErrMsg);
                        if (iRetval != 1) { throw new Exception(sErrMsg); }
                        if (oDsOriginDefault != null && oDsOriginDefault.Tables.Count > 0 && oDsOriginDefault.Tables[0].Rows.Count > 0)
                            if (oDsOriginDefault.Tables[0].Rows[0]["DEFAULT_VALUE_INTERNAL"] != DBNull.Value && oDsOriginDefault.Tables[0].Rows[0]["DEFAULT_VALUE_INTERNAL"] != string.Empty)
                                sDocOriginCode = oDsOriginDefault.Tables[0].Rows[0]["DEFAULT_VALUE_INTERNAL"].ToString();
                    }

                    // A new DOC_ORIGIN row is added only after the fallback has run, so it always
                    // receives the final code.
                    drow1 = oDsMapFields.Tables[0].NewRow();
                    drow1["FIELD_NAME"] = "DOC_ORIGIN";
                    drow1["VALUE"] = sDocOriginCode.ToString();
                    oDsMapFields.Tables[0].Rows.Add(drow1);
                    oDsMapFields.AcceptChanges();
                }

                drow2 = null;

                // SHEET_NO follows the same update-or-add pattern; its value is never trimmed.
                drow2 = oDsMapFields.Tables[0].Rows.Find("SHEET_NO");
                if (drow2 != null)
                {
                    drow2["VALUE"] = sSheetNo.ToString();
                    oDsMapFields.AcceptChanges();
                }
                else
                {
                    drow1 = oDsMapFields.Tables[0].NewRow();
                    drow1["FIELD_NAME"] = "SHEET_NO";
                    drow1["VALUE"] = sSheetNo.ToString();
                    oDsMapFields.Tables[0].Rows.Add(drow1);
                    oDsMapFields.AcceptChanges();
                }

                drow1 = null; DataRow drow3 = null;

                // drow3 is used for this lookup only; LOGIN_NAME always receives the current login
                // name, untrimmed.
                drow3 = oDsMapFields.Tables[0].Rows.Find("LOGIN_NAME");
                if (drow3 != null)
                {
                    drow3["VALUE"] = oTools.LoginName.ToString();
                    oDsMapFields.AcceptChanges();
                }
                else
                {
                    drow1 = oDsMapFields.Tables[0].NewRow();
                    drow1["FIELD_NAME"] = "LOGIN_NAME";
                    drow1["VALUE"] = oTools.LoginName.ToString();
                    oDsMapFields.Tables[0].Rows.Add(drow1);
                    oDsMapFields.AcceptChanges();
                }
                // When the project has a document template in its genealogy, any DOC_NO shown is
                // cleared so that the template produces the number.
                if (sProjNo.Length > 0)
                {
                    // Only a return value of -1 from here allows the level's numbering settings to
                    // be read below. Any other result keeps docNumgenTypeId at -1.
                    iTemplateRetval = HasDocumentTemplateInProjectGenealogy(ref HasTemplate, iCheckTemplate);

                    // A result of 1 only ever comes together with HasTemplate set to true, so both
                    // conditions hold or neither does.
                    if (iTemplateRetval == 1 && HasTemplate)
                    {
                        // The DOC_NO row reached here can only hold an empty value or DBNull,
                        // since a non-empty value caused the early return; in either case it now
                        // holds an empty string.
                        drDRO = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='DOC_NO'AND VIEW_ID=" + iPropertyViewValue.ToString()+" AND VIEW_TYPE="+ iViewType.ToString()+"");
                        if (drDRO != null  && drDRO.Length != 0)
                            drDRO[0]["DEFAULT_VALUE"] = string.Empty;
                    }
                }


                // hasOrdertype keeps the level template from being read for orders that have at
                // least one ORDER_TYPE row.
                bool hasOrdertype = false;
                // Errors in the order-type count are swallowed, and hasOrdertype then stays false.
                try
                {
                    // The count query runs only for a positive order key; a key of 0 or -2 leaves
                    // hasOrdertype false.
                    if (iCheckTemplate > 0)
                    {
                        string[] strSql = new string[1]; DataSet DSOrderTypes = new DataSet();
                        int iRetVal = 0;

                        strSql[0] = "*, SELECT Count(*) as ICOUNT FROM ORDER_TYPE WHERE ORDER_ID = " + iCheckTemplate.ToString();
                        iRetval = oTools.GetData(oTools.Native, strSql, ref DSOrderTypes, ref sErrMsg);
                        if (DSOrderTypes != null && DSOrderTypes.Tables.Count > 0 &&  DSOrderTypes.Tables[0].Rows.Count > 0)
                        {
                            // ICOUNT is parsed into the local iRetVal, which is separate from the
                            // method-wide iRetval. For example, a count of 3 sets hasOrdertype and
                            // a count of 0 leaves it false.
                            int.TryParse(DSOrderTypes.Tables[0].Rows[0]["ICOUNT"].ToString(), out iRetVal);
                            if (iRetVal > 0)
                                hasOrdertype = true;
                        }
                        strSql = null;
                        DSOrderTypes = null;
                    }
                }
                catch { }

                if (iDOC_GENO_Key != -1)
                {
                    // LEAF_LEVEL is written as an empty string when the level row was not loaded,
                    // so a value from an earlier call is replaced.
                    string sLevelCode = string.Empty;
                    if (DSLOG != null && DSLOG.Tables.Count > 1 && DSLOG.Tables["LEVEL_CODE_INFO"].Rows.Count > 0)
                    {
                        sLevelCode = DSLOG.Tables["LEVEL_CODE_INFO"].Rows[0]["LEVEL_CODE"].ToString();
                    }
                    drow2 = null;

                    drow2 = oDsMapFields.Tables[0].Rows.Find("LEAF_LEVEL");
                    if (drow2 != null)
                    {
                        drow2["VALUE"] = sLevelCode;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        drow1 = oDsMapFields.Tables[0].NewRow();
                        drow1["FIELD_NAME"] = "LEAF_LEVEL";
                        drow1["VALUE"] = sLevelCode;
                        oDsMapFields.Tables[0].Rows.Add(drow1);
                        oDsMapFields.AcceptChanges();
                    }


                }


                // The level's own template and change flag are used only when the level key is
                // set, the project template check returned -1 and the order has no order types.
                // Otherwise docNumgenTypeId stays -1.
                if (iDOC_GENO_Key != -1 && iTemplateRetval == -1 && !hasOrdertype)
                {
                    if (DSLOG != null && DSLOG.Tables.Count > 1 && DSLOG.Tables["LEVEL_CODE_INFO"].Rows.Count > 0)
                    {
                        // TryParse writes 0 on failure, so a null CAN_CHANGE_NUM_LOGIC becomes 0
                        // (the template as it stands) and a null DOC_NUM_TMPL_ID becomes 0 (no
                        // level template).
                        int.TryParse(DSLOG.Tables["LEVEL_CODE_INFO"].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString(), out CanChanageNumLogic);
                        int.TryParse(DSLOG.Tables["LEVEL_CODE_INFO"].Rows[0]["DOC_NUM_TMPL_ID"].ToString(), out docNumgenTypeId);
                    }

                }

                // The mail direction is read here rather than with the other fields above, and
                // only for correspondence.
                if (iCalledForCorrespondence == 1)
                {
                    drDRO = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='MAIL_DIRECTION' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                    // Only the first matching MAIL_DIRECTION row is read.
                    if (drDRO != null && drDRO.Length !=0)
                        sMailDirection = drDRO[0]["DEFAULT_VALUE"].ToString();
                    // Only the first character of the mail direction is mapped, for example
                    // "Incoming" becomes "I".
                    if (sMailDirection.Length > 0)
                        sMailDirection = sMailDirection.Substring(0, 1);

                    // CORRESPONDENCE_TYPE is written even when empty, so without a MAIL_DIRECTION
                    // field it becomes an empty string.
                    drow2 = oDsMapFields.Tables[0].Rows.Find("CORRESPONDENCE_TYPE");
                    if (drow2 != null)
                    {
                        drow2["VALUE"] = sMailDirection;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        drow1 = oDsMapFields.Tables[0].NewRow();
                        drow1["FIELD_NAME"] = "CORRESPONDENCE_TYPE";
                        drow1["VALUE"] = sMailDirection;
                        oDsMapFields.Tables[0].Rows.Add(drow1);
                        oDsMapFields.AcceptChanges();
                    }
                }

                // DSLOG.Tables["DISPLN_CODE_INFO"] is null when the GetData call failed but still
                // left a table in the dataset, so this relies on the first query having succeeded.
                if (DSLOG != null && DSLOG.Tables.Count > 0 && DSLOG.Tables["DISPLN_CODE_INFO"].Rows.Count > 0)
                {
                    string sDisplnLogic = string.Empty;
                    // Only the first row's DISPLN_CODE is used; the discipline code is mapped for
                    // every document type.
                    sDisplnLogic = DSLOG.Tables["DISPLN_CODE_INFO"].Rows[0]["DISPLN_CODE"].ToString();

                    drow2 = null;

                    drow2 = oDsMapFields.Tables[0].Rows.Find("DISPLN_CODE");
                    if (drow2 != null)
                    {
                        drow2["VALUE"] = sDisplnLogic;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        drow1 = oDsMapFields.Tables[0].NewRow();
                        drow1["FIELD_NAME"] = "DISPLN_CODE";
                        drow1["VALUE"] = sDisplnLogic;
                        oDsMapFields.Tables[0].Rows.Add(drow1);
                        oDsMapFields.AcceptChanges();
                    }
                }
                if (DSLOG != null && DSLOG.Tables.Count > 1 && DSLOG.Tables["LEVEL_CODE_INFO"].Rows.Count > 0)
                {
                    string sDocumentOrigin = string.Empty;

                    // The level query selects DOM.CODE under the alias DOC_ORIGIN_CODE, so this
                    // check passes whenever the level table was loaded. DOC_ORIGIN_CODE is a map
                    // field of its own, separate from the entered DOC_ORIGIN.
                    if (DSLOG.Tables["LEVEL_CODE_INFO"].Columns.Contains("DOC_ORIGIN_CODE"))
                    {
                        sDocumentOrigin = DSLOG.Tables["LEVEL_CODE_INFO"].Rows[0]["DOC_ORIGIN_CODE"].ToString();

                        drow2 = null;

                        drow2 = oDsMapFields.Tables[0].Rows.Find("DOC_ORIGIN_CODE");
                        if (drow2 != null)
                        {
                            drow2["VALUE"] = sDocumentOrigin;
                            oDsMapFields.AcceptChanges();
                        }
                        else
                        {
                            drow1 = oDsMapFields.Tables[0].NewRow();
                            drow1["FIELD_NAME"] = "DOC_ORIGIN_CODE";
                            drow1["VALUE"] = sDocumentOrigin;
                            oDsMapFields.Tables[0].Rows.Add(drow1);
                            oDsMapFields.AcceptChanges();
                        }

                    }
                }

                // The update flags are cleared before generation so they only hold entries from
                // this run.
                if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 0 && oDsUpdateFlag.Tables[0].Rows.Count > 0)
                {
                    // Rows are removed while the table and its columns stay, so NumberGen receives
                    // the same structure, empty.
                    oDsUpdateFlag.Tables[0].Rows.Clear();
                }
 


                // Project-based numbering is used when a project is set, no level template applies
                // and this is not correspondence. The correspondence branch inside it can never
                // run, because the condition already excludes correspondence.
                if (sProjNo.Length > 0 && docNumgenTypeId <= 0 && iCalledForCorrespondence != 1)
                {
                    // Only the GenerateDocumentNumber call runs in this branch. Its out parameters
                    // replace oDsUpdateFlag and iDocNumberTemplateId with what DocGen.Generator
                    // returns, and a failure here is not turned into an exception, because the
                    // error check below belongs to the other branch.
                    if (iCalledForCorrespondence == 1)
                        iRetval = GenerateCorrespondenceDocumentNumber(false, ref sDocumentNumber, ref sErrMsg);
                    else
                        iRetval = GenerateDocumentNumber(ref sErrMsg, ref sDocumentNumber, sProjNo, iCheckTemplate, oDsMapFields, ref oDsUpdateFlag, ref iDocNumberTemplateId);
                }
                else
                {
                    // Example: a document with a project, DOC_NUM_TMPL_ID 12 and
                    // CAN_CHANGE_NUM_LOGIC 1 comes here because 12 > 0, then goes to
                    // GenerateDocumentNumber at the project check below. With CAN_CHANGE_NUM_LOGIC
                    // 0 it uses template 12 in "TEMPLATE" mode, and with no project and no level
                    // template it uses the Document_Module rule.
                    NumberGenerator.NumberGen oNumGen = new NumberGenerator.NumberGen(ref oTools);
                    if (iCalledForCorrespondence == 1)
                    {
                        // For correspondence the level values are read again without the template
                        // and order-type conditions of the earlier read, so a correspondence whose
                        // level has a template always uses it.
                        if (DSLOG != null && DSLOG.Tables.Count > 1 && DSLOG.Tables["LEVEL_CODE_INFO"].Rows.Count > 0)
                        {
                            int.TryParse(DSLOG.Tables["LEVEL_CODE_INFO"].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString(), out CanChanageNumLogic);
                            int.TryParse(DSLOG.Tables["LEVEL_CODE_INFO"].Rows[0]["DOC_NUM_TMPL_ID"].ToString(), out  docNumgenTypeId);
                        }
                        // CAN_CHANGE_NUM_LOGIC 0 means the level template is used as it stands;
                        // any other value uses the "CAN_CHANGE_TEMPLATE" mode. Without a level
                        // template, the module-wide rule is used.
                        if (docNumgenTypeId > 0)
                        {
                            if (CanChanageNumLogic == 0)
                            {
                                iRetval = oNumGen.Generate(docNumgenTypeId, "TEMPLATE", System.Type.Missing, ref sDocumentNumber, ref sErrMsg, oDsMapFields, ref oDsUpdateFlag, ref iNewTemplateId, false);
                                iDocNumberTemplateId = iNewTemplateId;
                            }
                            else
                            {
                                iRetval = oNumGen.Generate(docNumgenTypeId, "CAN_CHANGE_TEMPLATE", System.Type.Missing, ref sDocumentNumber, ref sErrMsg, oDsMapFields, ref oDsUpdateFlag, ref iNewTemplateId, false);
                                iDocNumberTemplateId = iNewTemplateId;
                            }
                        }
                        else
                        {
                            // The enum member is converted to its integer value and passed with
                            // "MODULE", so the number follows the rule set for the whole
                            // correspondence module.
                            iRetval = oNumGen.Generate(Convert.ToInt32(Shared.NucleusEnumerators.Nucleus_Objects.Correspondence_Module), "MODULE", System.Type.Missing, ref sDocumentNumber, ref sErrMsg, oDsMapFields, ref oDsUpdateFlag, ref iNewTemplateId, false);
                            iDocNumberTemplateId = iNewTemplateId;
                        }
                    }
                    else
                    {
                        if (docNumgenTypeId > 0)
                        {
                            // For documents, a CAN_CHANGE_NUM_LOGIC of 0 uses the level template
                            // even when a project is set.
                            if (CanChanageNumLogic == 0)
                            {
                                iRetval = oNumGen.Generate(docNumgenTypeId, "TEMPLATE", System.Type.Missing, ref sDocumentNumber, ref sErrMsg, oDsMapFields, ref oDsUpdateFlag, ref iNewTemplateId, false);
                                iDocNumberTemplateId = iNewTemplateId;
                            }
                            else
                            {
                                // When the logic can change and a project is set, project
                                // numbering takes precedence over the level template.
                                if (sProjNo.Length > 0)
                                {
                                    // This call replaces oDsUpdateFlag and iDocNumberTemplateId
                                    // through its out parameters, and iNewTemplateId is not used
                                    // on this path.
                                    iRetval = GenerateDocumentNumber(ref sErrMsg, ref sDocumentNumber, sProjNo, iCheckTemplate, oDsMapFields, ref oDsUpdateFlag, ref iDocNumberTemplateId);
                                }
                                else
                                {
                                    iRetval = oNumGen.Generate(docNumgenTypeId, "CAN_CHANGE_TEMPLATE", System.Type.Missing, ref sDocumentNumber, ref sErrMsg, oDsMapFields, ref oDsUpdateFlag, ref iNewTemplateId, false);
                                    iDocNumberTemplateId = iNewTemplateId;
                                }
                            }
                        }
                        else
                        {
                            // Documents without a level template and without a project fall back
                            // to the rule of the whole document module.
                            iRetval = oNumGen.Generate(Convert.ToInt32(Shared.NucleusEnumerators.Nucleus_Objects.Document_Module), "MODULE", System.Type.Missing, ref sDocumentNumber, ref sErrMsg, oDsMapFields, ref oDsUpdateFlag, ref iNewTemplateId, false);
                            iDocNumberTemplateId = iNewTemplateId;
                        }
                    }
                    // A failure without a message is ignored silently, and the DOC_NO field is
                    // left empty.
                    if (iRetval < 1 && sErrMsg != string.Empty)
                    {
                        // The exception lands in the catch below, which copies the message into
                        // rsErr and logs it.
                        throw new Exception(sErrMsg);
                    }
                    // Any result of 1 or more counts as success; the number is written only when
                    // it is non-empty.
                    if (iRetval >= 1)
                    {
                        if (sDocumentNumber.Length > 0)
                        {
                            // The trimmed number goes into the DOC_NO row of the current view; the
                            // block after this one writes the same row again.
                            drDRO = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME= 'DOC_NO'AND VIEW_ID=" + iPropertyViewValue.ToString()+" AND VIEW_TYPE="+iViewType.ToString());
                            if (drDRO != null && drDRO.Length != 0)
                                drDRO[0]["DEFAULT_VALUE"] = sDocumentNumber.ToString().Trim();
                            // Once a number exists, the button on the number editor is hidden so
                            // the number cannot be generated a second time.
                            rpiButton.Buttons[0].Visible = false;
                            // ds is then replaced by the generator's reverse-mapping dataset, so
                            // the new DataSet made here is not the one read.
                            DataSet ds = new DataSet();
                            // Reverse mappings copy parts of the generated number back into the
                            // matching property fields of the same view. Fields that are not
                            // present in the view are skipped.
                            ds = oNumGen.oDsRevMapping;
                            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                            {
                                // Each row names a property field in REVERSE_MAPPING_FIELD and its
                                // new text in BLK_NEW_VALUE, which is trimmed before it is copied.
                                // With two rows, for example, two property fields of this view are
                                // overwritten.
                                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                                {
                                    drDROR = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME= '" + ds.Tables[0].Rows[i]["REVERSE_MAPPING_FIELD"].ToString() + "' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                    if (drDROR != null && drDROR.Length != 0)
                                        drDROR[0]["DEFAULT_VALUE"] = ds.Tables[0].Rows[i]["BLK_NEW_VALUE"].ToString().Trim();
                                }


                            }
                        }
                    }
                }

                // This also covers the project path, which has no reverse mapping. sTempDocNo
                // keeps the number that was shown.
                if (sDocumentNumber.Length > 0)
                {
                    // sTempDocNo receives the trimmed number on every path that produced one,
                    // including the project path, where GenerateDocumentNumber has already set it
                    // untrimmed.
                    sTempDocNo = sDocumentNumber.ToString().Trim();
                    drDRO = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME= 'DOC_NO'AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                    if (drDRO != null && drDRO.Length != 0)
                    {
                        drDRO[0]["DEFAULT_VALUE"] = sDocumentNumber.ToString().Trim();
                        // The editor button is hidden here as well, which covers the project path,
                        // where the block above did not run.
                        rpiButton.Buttons[0].Visible = false;
                    }
                }
            }
            catch (Exception e)
            {

                // Only the message reaches the caller; the full exception text, with its stack
                // trace, goes to the error log.
                rsErr = e.Message;

                try
                {
                    // A failure while logging is swallowed, so it cannot replace the error already
                    // stored in rsErr.
                    oTools.ErrorLog(e.ToString(), e.Message, "DisplayDocumentNumbering", this.Name, "Document");

                }
                catch
                { }
            }
            finally
            {
                sMailDirection = string.Empty;
            }
        }

        /// <summary>
        /// A project numbers its documents by its own number template when it has one: 1 with
        /// HasTemplate set, -1 when it has none or on failure.
        /// </summary>
        private int HasDocumentTemplateInProjectGenealogy(ref bool HasTemplate, int iProjectID)
        {
            // Clearing HasTemplate first means that any failure returns -1 with HasTemplate false.
            HasTemplate = false;
            try
            {
                // The order key goes in as the value of @p0 rather than being joined into the SQL
                // text; key 42, for example, counts the ORDER_DOC_NUM_TEMPLATE rows with ORDER_ID
                // 42.
                DataTable oDt = GetParamData("SELECT COUNT(*) FROM ORDER_DOC_NUM_TEMPLATE WHERE ORDER_ID = @p0", iProjectID);
                // A count of 2 gives true and a return of 1; a count of 0 gives -1, the value that
                // lets the caller go on to read the level numbering settings.
                HasTemplate = oTools.ConvertToInt(oDt.Rows[0][0]) > 0;
                return HasTemplate ? 1 : -1;
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "HasDocumentTemplateInProjectGenealogy", this.Name, "Document"); }
                catch { }
                // Errors, including a result with no rows, return -1 just like the no-template
                // case, so the caller treats both the same way.
                return -1;
            }
        }

        /// <summary>
        /// Numbers the document by the template of its project.
        /// </summary>
        private int GenerateDocumentNumber(ref string rsErr, ref string sDocumentNumber, string sProjectNo, int iProjectID, DataSet oDsMapField, ref DataSet roDsUpdateFlag, ref int iTemplateId)
        {
            // iReturn starts at the Failed code, so an exception before Generate returns that code
            // with rsErr set.
            int iReturn = (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed;
            string sDocNumber = string.Empty;
            string sLevelcode = string.Empty;
            string sOrderId = string.Empty;
            try
            {
                // DocGen.Generator receives the document context as a one-row DOC_INFO table whose
                // four columns are filled by position in Rows.Add below.
                DataSet ds = new DataSet();
                ds.Tables.Add("DOC_INFO");
                ds.Tables[0].Columns.Add("ORDER_ID", typeof(Int32));
                ds.Tables[0].Columns.Add("ORDER_NO", typeof(System.String));
                ds.Tables[0].Columns.Add("GENEALOGY_STRING", typeof(System.String));
                ds.Tables[0].Columns.Add("DOC_GENO_KEY", typeof(System.String));
                // LevelTools and Generator are both built on the form's oTools instance, passed by
                // reference.
                LevelManager.LevelTools oGenTools = new LevelManager.LevelTools(ref oTools);
                // The genealogy string is looked up only for a positive level key, otherwise
                // GENEALOGY_STRING is empty. A key of 0 passes the caller's != -1 checks but gets
                // no genealogy string here.
                if (iDOC_GENO_Key > 0)
                    oGenTools.Get_Genealogy_String(Shared.Enumerators.Objects.GENEALOGY, iDOC_GENO_Key, out sLevelcode, out sOrderId);
                // Column order: ORDER_ID gets the numeric order key, ORDER_NO the shown project
                // text, GENEALOGY_STRING the level code string and DOC_GENO_KEY the key as text.
                ds.Tables[0].Rows.Add(iProjectID, sProjectNo, sLevelcode, iDOC_GENO_Key.ToString());
                ds.AcceptChanges();

                DocGen.Generator oGenerator = new DocGen.Generator(ref oTools);
                // rsErr, roDsUpdateFlag and iTemplateId are out parameters of Generate, so the
                // caller's error text, update-flag dataset and template id are all replaced by the
                // generator's values.
                iReturn = oGenerator.Generate(ds, out sDocNumber, out rsErr, oDsMapField, out roDsUpdateFlag, out iTemplateId);
                sDocumentNumber = sDocNumber;
                // sTempDocNo is set here even when no number came back.
                sTempDocNo = sDocNumber;
                return iReturn;
            }
            catch (Exception oExp)
            {
                rsErr = oExp.Message;
                try { oTools.ErrorLog(oExp.ToString(), oExp.Message, "GenerateDocumentNumber", Name, "Document"); }
                catch { }
                return iReturn;
            }
        }

        /// <summary>
        /// Numbers a correspondence by the correspondence template of the configuration, or by
        /// the module rule when none is set.
        /// </summary>
        private int GenerateCorrespondenceDocumentNumber(bool blnHideForm, ref string sDocumentNumber, ref string rsErr)
        {
            // The correspondence template id comes from SYS_CONFIG; only the first row's
            // CORR_NUM_TEMPLATE is read.
            string[] sQry = new string[] { "*, Select CORR_NUM_TEMPLATE From SYS_CONFIG" };
            DataSet dsNumGen = new DataSet();
            int iTemplate = 0;
            int iNewTemplateId = 0;
            int iReturn = -1;
            try
            {
                // Only a GetData result of -1 stops here; any other result goes on to the checks
                // below.
                if (oTools.GetData(oTools.Native, sQry, ref dsNumGen, ref rsErr) == -1)
                    return -1;
                if (dsNumGen != null && dsNumGen.Tables.Count > 0 && dsNumGen.Tables[0].Rows.Count > 0)
                    int.TryParse(dsNumGen.Tables[0].Rows[0]["CORR_NUM_TEMPLATE"].ToString(), out iTemplate);
                NumberGenerator.NumberGen oNumGen = new NumberGenerator.NumberGen(ref oTools);
                // Both calls pass the form fields oDsMapFields and oDsUpdateFlag rather than
                // parameters, so the map must be filled before this runs; blnHideForm is passed
                // through unchanged.
                if (iTemplate > 0)
                    iReturn = oNumGen.Generate(iTemplate, "TEMPLATE", System.Type.Missing, ref sDocumentNumber, ref rsErr, oDsMapFields, ref oDsUpdateFlag, ref iNewTemplateId, blnHideForm);
                else
                    iReturn = oNumGen.Generate(Convert.ToInt32(Shared.NucleusEnumerators.Nucleus_Objects.Correspondence_Module), "MODULE", System.Type.Missing, ref sDocumentNumber, ref rsErr, oDsMapFields, ref oDsUpdateFlag, ref iNewTemplateId, blnHideForm);
                // The template id is stored in iDocNumberTemplateId only when Generate returned
                // without throwing.
                iDocNumberTemplateId = iNewTemplateId;
                return iReturn;
            }
            catch (Exception oExp)
            {
                rsErr = oExp.Message;
                try { oTools.ErrorLog(oExp.ToString(), oExp.Message, "GenerateCorrespondenceDocumentNumber", Name, "Document"); }
                catch { }
                return -1;
            }
        }
    }
}
